/*
 * Turns sound on in PlayerPrefs, shows the loading bar, then loads nextScene synchronously after
 * LoadingDelay seconds, eight by default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuLoaderAfterSplash : MonoBehaviour {
	AsyncOperation loading_obj;
	public GameObject loadingBar;
	public Image LoadingBar;
	public string nextScene = "Enter Scene Name Here!";
	public float LoadingDelay =8;

	// Use this for initialization
	void Start ()
	{
	    PlayerPrefs.SetInt("SOUND",1);
		loadingBar.SetActive(true);
		Invoke("LoadNextScene", LoadingDelay);
		
	}

void LoadNextScene()
    {
        Application.LoadLevel(nextScene);

    }
}

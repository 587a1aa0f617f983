/*
 * Shows a loading screen. Start begins loading nextScene asynchronously and shows a banner at the
 * bottom. Update then writes the load progress as a whole percentage each frame until the
 * operation reports done.
 */
using UnityEngine;
using UnityEngine.UI;

/***************************calss FakeLoading : MonoBehavior************************/
public class FakeLoading : MonoBehaviour {
	public string nextScene;

	public Text LoadingText;
	float Timer;
	bool Once;
	static bool ShowAdOnce = false;
	AsyncOperation loading_obj;		

	/***************************Method Start************************/
	void Start () {
		OnNextScene ();
		AdsManager.Instance.ShowBannerAtBottom () ;

	}
	/***************************Method Update************************/
	void Update () {
		if (loading_obj != null) {
			if (!loading_obj.isDone) {
				// Example: progress 0.456 becomes 45.6, is truncated to 45 and is shown as 45%.
				float Progress = (int)(loading_obj.progress*100);
				LoadingText.text = "" + Progress + "%";
			} else {
				loading_obj = null;
			}
		}
	}
	/***************************Method LoadLevelAsyn()************************/
	public void LoadLevelAsyn (string name) {
		loading_obj = Application.LoadLevelAsync (name);
	}
	/***************************Method OnNextScene()************************/
	public void OnNextScene () {
		LoadLevelAsyn (nextScene);
	}

	/***************************Method showAds()************************/
	void showAds()
	{

		AdsManager.Instance.ShowUnityAdd ();
	}
}

/*
 * Replays ShopCarSound whenever the attached AudioSource is idle and PlayerPrefs "SOUND" is 1, so
 * the clip repeats back to back.
 */
using UnityEngine;

public class ShopCarSoundManager : MonoBehaviour {

	public AudioClip ShopCarSound;

	public void Start () {

	}
	
	void Update () {
	if(PlayerPrefs.GetInt("SOUND",0) == 1 && !GetComponent<AudioSource> ().isPlaying) {
			GetComponent<AudioSource> ().PlayOneShot (ShopCarSound);
		}
	}
}

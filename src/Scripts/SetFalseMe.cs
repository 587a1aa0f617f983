using UnityEngine;

public class SetFalseMe : MonoBehaviour {

	public float timer = 3f;
	
	void OnEnable()
	{
		// Rescheduled on every enable, so each activation ends after timer seconds.
		Invoke ("SetFalse", timer);
	}
	
	void OnDisable()
	{
	}
	
	void SetFalse()
	{
		gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

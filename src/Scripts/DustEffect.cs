using UnityEngine;

public class DustEffect : MonoBehaviour {
	public GameObject dust;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// Spawns a new dust copy at this position every frame.
		Instantiate (dust,transform.position,Quaternion.identity);
	}
}

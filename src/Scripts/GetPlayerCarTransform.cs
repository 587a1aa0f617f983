using UnityEngine;

public class GetPlayerCarTransform : MonoBehaviour {

	public GameObject CarLAnePlayer;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Follows the car on x and z but keeps its own height.
		transform.localPosition = new Vector3(CarLAnePlayer.transform.localPosition.x,transform.localPosition.y , CarLAnePlayer.transform.localPosition.z);
	}
	/// <summary>
	/// Repeating this in LateUpdate picks up car movement made later in the same frame.
	/// </summary>
	void LateUpdate (){
		transform.localPosition = new Vector3(CarLAnePlayer.transform.localPosition.x,transform.localPosition.y , CarLAnePlayer.transform.localPosition.z);

	}
}

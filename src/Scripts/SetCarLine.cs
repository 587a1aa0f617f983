/*
 * Shifts the object sideways by setLinePos in local X once at Start and marks its lane: zero is
 * middle, positive right, negative left.
 */
using UnityEngine;

public class SetCarLine : MonoBehaviour {
	
	
	public float setLinePos = 0f;
	
	public bool carInLeftLine = false;
	public bool carInMidLine = false;
	public bool carInRightLine = false;



	// Use this for initialization
	void Start () {
		
		Vector3 NewPos = transform.localPosition;
		NewPos.x = NewPos.x + setLinePos;
		transform.localPosition = NewPos;
		
		if(setLinePos == 0f) {
			carInMidLine = true;
		}
		
		else if(setLinePos > 0f) {
			carInRightLine = true;
		}
		
		else if(setLinePos < 0f) {
			carInLeftLine = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

/*
 * Sets a static flag, shared by every instance and never cleared here, when an object tagged
 * "Player" enters this object's trigger.
 */
using UnityEngine;

public class TakePosition : MonoBehaviour {

	public static bool atMyPosition;

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Player") {
			atMyPosition = true;
		}
	}
}

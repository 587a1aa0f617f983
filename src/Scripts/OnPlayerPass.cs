/*
 * When disabled, schedules SetMeActive to reactivate this GameObject five seconds later.
 */
using UnityEngine;

public class OnPlayerPass : MonoBehaviour {

	void OnDisable () {

		Invoke("SetMeActive",5f);


	}

	void SetMeActive()
	{
		gameObject.SetActive(true);

	}
}

using UnityEngine;

/// <summary>
/// Holds five car references, which Start and Update do not use.
/// </summary>
public class OpponentTrafficManager : MonoBehaviour {

    public GameObject car_1, car_2, car_3, car_4, car_5;

    // Use this for initialization
    void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {

    }

}

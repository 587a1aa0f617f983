// Stand-in for hoMove, the path mover of the Simple Waypoint System asset, which can't be had here: while
// enabled it moves its object along the path's waypoints (the children of path) at speed units a second,
// facing where it goes, and goes round again from the first after the last.
using System;
using UnityEngine;

public class hoMove : MonoBehaviour {
	public Transform path;
	public float speed;
	// The index of the last waypoint reached.
	public int currentPoint;

	public void ChangeSpeed (float value) {
		speed = value;
	}

	void Start () {
		transform.position = path.GetChild (currentPoint).position;
	}

	void Update () {
		float step = speed * Time.deltaTime;
		while (step > 0f) {
			int next = (currentPoint + 1) % path.childCount;
			Vector3 way = path.GetChild (next).position - transform.position;
			float length = way.magnitude;
			if (length > 0f) transform.rotation = Quaternion.Euler (0f, MathF.Atan2 (way.x, way.z) * 180f / MathF.PI, 0f);
			if (length > step) {
				transform.position = transform.position + way * (step / length);
				return;
			}
			transform.position = path.GetChild (next).position;
			currentPoint = next;
			step -= length;
		}
	}
}

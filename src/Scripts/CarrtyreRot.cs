using UnityEngine;

public class CarrtyreRot : MonoBehaviour {

	public float RotationSpeedX;

	public Animation anim;
	public AnimationClip anim1;
	public float counter;
	// Use this for initialization
	void Start () {
	
		anim1 = anim.clip;
	}
	
	// Update is called once per frame
	void Update () {
		counter = counter+ Time.deltaTime;
		// Spins a fixed step each frame while the counter is at least 0.8 s short of the clip
		// length.
		if (counter <= anim1.length - 0.8) {
			transform.Rotate (RotationSpeedX, 0, 0);
		}
	}
}

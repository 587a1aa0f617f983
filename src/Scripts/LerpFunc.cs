using UnityEngine;

public class LerpFunc : MonoBehaviour {

	// the two positions to lerp in between:
	public float minimum = -1.0f;
	public float maximum = 1.0f;
	/// <summary>
	/// t is static, so every LerpFunc shares and advances the same value.
	/// </summary>
	static float t = 1.0f;

	// Update is called once per frame
	void Update() {
		this.transform.position = new Vector3(Mathf.Lerp(minimum, maximum, t), 0, 0); //move cube

		// At 0.5 per second, each sweep between the two ends takes two seconds, and then the ends
		// swap.
		t += 0.5f * Time.deltaTime;

		if (t > 1.0f) {
			float temp = maximum;
			maximum = minimum;
			minimum = temp;
			t = 0.0f;
		}
	}
    void Start()
    {
        transform.Translate(Vector3.up * Time.deltaTime, Space.World);
       
    }
}

/*
 * Pressing A toggles this renderer's material between two shaders that Start looks up by name; any
 * shader other than the transparent one switches to transparent.
 */
using UnityEngine;

public class ChangeMyShader : MonoBehaviour {

	public Shader transparent,withCar;
	public Renderer rend;
	// Use this for initialization
	void Start () {
	
		rend = GetComponent<Renderer> ();
		transparent = Shader.Find ("Particles/Additive (Soft)");
		withCar = Shader.Find ("Mobile/Diffuse");
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown (KeyCode.A)) {
			if(rend.material.shader == transparent)
			{
				rend.material.shader = withCar;
			}else{

				rend.material.shader = transparent;

			}
		}
	}
}

/*
 * Keeps one copy of this object alive across scene loads and destroys later duplicates in Awake.
 * The object destroys itself on the first frame the loaded scene is not one of the four named
 * scenes.
 */
using UnityEngine;

public class DoNotDestroyMe : MonoBehaviour {

	private static DoNotDestroyMe instance;

	void Awake ()
	{
		print ("Awake Function Calling");
		if (instance == null)  //or even if( !instance )
			instance = this;
		else
		{
			Destroy( gameObject );
		}
		
		DontDestroyOnLoad( gameObject );
	}
	
	void Start()
	{
		
	}

	void Update()
	{
	if(Application.loadedLevelName == "3. Main Menu" || Application.loadedLevelName == "5. HiluxShop" || Application.loadedLevelName == "4. FakeLoading" || Application.loadedLevelName == "7. Level Selection")
		{
			return;
		}
		Destroy( gameObject );
		print ("Destroy ");

	}
}

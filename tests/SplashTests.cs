/*
 * Checks that the splash screen turns sound on, shows its loading bar and then replaces itself
 * with the menu.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
	[Fact]
	public void SplashTurnsSoundOnShowsItsBarAndLoadsTheMenuAfterTheDelay ()
	{
		Engine.Reset ();
		var bar = new GameObject ("Loading Bar");
		bar.SetActive (false);
		var splash = new GameObject ("Splash").AddComponent<MenuLoaderAfterSplash> ();
		splash.loadingBar = bar;
		splash.nextScene = "3. Main Menu";
		splash.LoadingDelay = 2f;

		Engine.Frame (0.5f);
		Assert.Equal (1, PlayerPrefs.GetInt ("SOUND"));
		Assert.True (bar.activeSelf);
		// At 2.4 s in all the menu is not yet loaded; at 2.6 s it is.
		Engine.Frame (1.9f);
		Assert.Equal ("", Application.loadedLevelName);
		Engine.Frame (0.2f);
		Assert.Equal ("3. Main Menu", Application.loadedLevelName);
		Assert.Null (GameObject.Find ("Splash"));
	}
}

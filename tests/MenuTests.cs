/*
 * Checks the splash and the main menu's buttons: first-run defaults, the sound toggle, the quit
 * warning, the store link, play and reset. Each test starts its scene through the host, then reads
 * PlayerPrefs and UI objects back.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void SplashOpensTheMenuUnderTheLoadingCover ()
	{
		Engine.Start ("Splash");
		// The splash is still up at 3.4 seconds and has loaded MainMenu by 3.6.
		Do ("wait 3.4");
		Assert.Equal ("Splash", Application.loadedLevelName);
		string output = Do ("wait 0.2");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		// Splitting on the marker and skipping the first part leaves one piece per occurrence, so
		// this asserts the loading GUI was drawn exactly once.
		Assert.Single (output.Split ("GUI: loading").Skip (1));
		Assert.True (Active ("LoadingScreen"));
		// Play draws the loading cover again while Vehicleselect loads, and once the scene is
		// there the cover is no longer drawn.
		Assert.Contains ("GUI: loading", Do ("press MainMenuBttn_Click.play", "wait 0.1"));
		Assert.Equal ("Vehicleselect", Application.loadedLevelName);
		Assert.DoesNotContain ("GUI: loading", Do ("wait 0.1"));
	}

	[Fact]
	public void MenuStartWritesFirstRunDefaultsAndShowsScore ()
	{
		// A Coin value set before the menu starts shows as the score. The first-run defaults leave
		// car 1 chosen and unlocked, with volume at 0.5.
		PlayerPrefs.SetInt ("Coin", 250);
		Engine.Start ("MainMenu");
		Do ("wait 0.02");
		Assert.Equal ("Score : 250", Text ("ScoreText"));
		Assert.Equal (1, PlayerPrefs.GetInt ("car"));
		Assert.Equal (1, PlayerPrefs.GetInt ("car1"));
		Assert.Equal (0.5f, PlayerPrefs.GetFloat ("VolumeLevel"));
		Assert.Equal ("sound_on", Find ("SoundButton").GetComponent<Image> ().overrideSprite.name);
	}

	[Fact]
	public void SoundOffLastsAcrossScreensUntilTurnedOn ()
	{
		Open ("MainMenu");
		// The sound state is held in PlayerPrefs soundOnOff and in AudioListener.pause, so it
		// survives a trip to car selection and back.
		Do ("press MainMenuBttn_Click.soundOnOff");
		Assert.True (AudioListener.pause);
		Assert.Equal (1, PlayerPrefs.GetInt ("soundOnOff"));
		Assert.Equal ("sound_off", Find ("SoundButton").GetComponent<Image> ().overrideSprite.name);
		Do ("press MainMenuBttn_Click.play", "wait 0.1", "press CarSelection.Back_bttn", "wait 0.1");
		Assert.True (AudioListener.pause);
		Assert.Equal ("sound_off", Find ("SoundButton").GetComponent<Image> ().overrideSprite.name);
		Do ("press MainMenuBttn_Click.soundOnOff");
		Assert.False (AudioListener.pause);
		Assert.Equal (0, PlayerPrefs.GetInt ("soundOnOff"));
	}

	[Fact]
	public void QuitWarningBlocksPlayAndMoregamesUntilCancelled ()
	{
		Open ("MainMenu");
		// While the quit warning is up, Moregames and play do nothing. Two further Escapes open
		// the warning and close it again.
		Do ("key Escape");
		Assert.True (Active ("QuitWarning"));
		string output = Do ("press MainMenuBttn_Click.Moregames", "press MainMenuBttn_Click.play", "wait 0.1");
		Assert.DoesNotContain ("OpenURL", output);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Do ("press MainMenuBttn_Click.warning_cancel");
		Assert.False (Active ("QuitWarning"));
		Do ("key Escape", "key Escape");
		Assert.False (Active ("QuitWarning"));
		Do ("press MainMenuBttn_Click.Quit_app");
		Assert.True (Engine.quit);
	}

	[Fact]
	public void MoregamesOpensTheStoreAndPlayOpensCarSelection ()
	{
		Open ("MainMenu");
		Assert.Contains ("OpenURL https://", Do ("press MainMenuBttn_Click.Moregames"));
		Do ("press MainMenuBttn_Click.play", "wait 0.1");
		Assert.Equal ("Vehicleselect", Application.loadedLevelName);
	}

	[Fact]
	public void ResetGameClearsProgressAndRewritesDefaults ()
	{
		Open ("MainMenu");
		PlayerPrefs.SetInt ("Coin", 500);
		PlayerPrefs.SetInt ("car2", 1);
		PlayerPrefs.SetInt ("Car1Level", 4);
		// Reset wipes coins, unlocks and progress, then writes car1 and _isLoginOnce back as on a
		// first run.
		Do ("press MainMenuBttn_Click.resetGame");
		Assert.Equal ("Score : 0", Text ("ScoreText"));
		Assert.Equal (0, PlayerPrefs.GetInt ("car2"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Car1Level"));
		Assert.Equal (1, PlayerPrefs.GetInt ("car1"));
		Assert.Equal ("True", PlayerPrefs.GetString ("_isLoginOnce"));
	}
}

/*
 * Plays a level through the host's commands and checks GamePlay's rules for the countdown,
 * tutorial, pause, timer, lives, fuel, stones, saved progress, end buttons, coins and ads. Most
 * tests begin with Level, which opens the level list, picks a car, presses a level button and
 * waits past the countdown. They then use Drive to move the truck along z onto the level's pieces.
 * Results are read back from UI objects and from PlayerPrefs keys such as Car1Level, Star_1_0,
 * Coin and CurrentLevel, which the base class clears before each test.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Game
{
	/// <summary>
	/// The countdown swaps override sprites on one Image object, so the tests compare the sprite's
	/// name.
	/// </summary>
	static string Sprite (string name)
	{
		return Find (name).GetComponent<Image> ().overrideSprite.name;
	}

	[Fact]
	public void LevelStartPlacesTheTruckAndCountsDownToPlay ()
	{
		Open ("LevelSelection");
		// At 1.2 seconds the countdown shows ready and panel UI 5 is still hidden. Go follows one
		// second later, and after one more second UI 6 is gone and play has started.
		Do ("press LevelSelection.Level1", "wait 1.2");
		Assert.Equal ("ready", Sprite ("UI 6"));
		Assert.False (Active ("UI 5"));
		Do ("wait 1");
		Assert.Equal ("go", Sprite ("UI 6"));
		string output = Do ("wait 1");
		Assert.False (Active ("UI 6"));
		Assert.True (Active ("UI 5") && Active ("UI 9"));
		GamePlay g = Play;
		Assert.Equal ("Truck1(Clone)", g.PlayerVehicle.name);
		Assert.Equal (Find ("Marker0").transform.position, g.PlayerVehicle.transform.position);
		Assert.False (Find ("Marker0").GetComponent<Renderer> ().enabled);
		Assert.True (Active ("Path1(Clone)"));
		// Truck1 gets 112.5 fuel, while the tutorial test shows Truck2 with 150, so the fuel cap
		// depends on the chosen car.
		Assert.Equal (112.5f, g.fuel.maxValue);
		Assert.Equal (112.5f, g.fuel.value);
		Assert.Equal ("Life : 3", Text ("P_txt"));
		Assert.Equal ("6", Text ("parking_txt"));
		Assert.Equal ("LEVEL : 1", Text ("Distance_mesh"));
		Assert.True (g.PlayerVehicle.GetComponent<CarController> ().enabled && g.PlayerVehicle.GetComponent<CarUserControl> ().enabled);
		Assert.False (g.PlayerVehicle.GetComponent<Rigidbody> ().isKinematic);
		Assert.Contains ("interstitial requested", output);
		// Path progress reads 100 at the start marker and about 50 after a short wait once the
		// truck has been moved to z = 25.
		Assert.Equal (100, g.totalPath.value, 1);
		Drive (25);
		Do ("wait 0.1");
		Assert.Equal (50, g.totalPath.value, 1);
		Do ("wait 1");
		// Roughly 1.1 seconds into play the timer text shows 49, the int part of the time left.
		Assert.Equal ("Time : 49", Text ("Timer"));
	}

	[Fact]
	public void TutorialShowsOnLevelOneUntilHiddenSixTimes ()
	{
		Level ();
		Assert.True (Active ("UI 10") && Active ("tut1"));
		Assert.False (Active ("tut0"));
		Do ("press GamePlay.hideTutorial");
		Assert.False (Active ("UI 10"));
		Assert.True (Active ("UI 5"));
		// Each hide adds one to UIcheck. With UIcheck at 5 and Controller at 1, tut0 shows instead
		// of tut1, and at 6 the tutorial no longer appears.
		Assert.Equal (1, PlayerPrefs.GetInt ("UIcheck"));
		PlayerPrefs.SetInt ("UIcheck", 5);
		PlayerPrefs.SetInt ("Controller", 1);
		Engine.Start ("Level1");
		Do ("wait 3.5");
		Assert.True (Active ("tut0"));
		PlayerPrefs.SetInt ("UIcheck", 6);
		Engine.Start ("Level1");
		Do ("wait 3.5");
		Assert.False (Active ("UI 10"));
		// Level 2 shows no tutorial, and car 2 brings Truck2 with 150 fuel.
		GamePlay g = Level (2, 2);
		Assert.False (Active ("UI 10"));
		Assert.Equal ("Truck2(Clone)", g.PlayerVehicle.name);
		Assert.Equal (150, g.fuel.value);
	}

	[Fact]
	public void PauseFreezesTimeAndMutesUntilResumed ()
	{
		GamePlay g = Level (2);
		// Pausing shows an interstitial and mutes GamePlay's AudioSource. It also freezes the
		// timer, so a two-second wait leaves timeLeft unchanged.
		string output = Do ("press GamePlay.Pause");
		Assert.Contains ("interstitial shown", output);
		Assert.True (Active ("UI 3"));
		Assert.False (Active ("UI 5"));
		Assert.True (g.GetComponent<AudioSource> ().mute);
		float left = timer.timeLeft;
		Do ("wait 2");
		Assert.Equal (left, timer.timeLeft);
		Do ("press GamePlay.Resume");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Active ("UI 5") && Active ("UI 9"));
		Assert.False (g.GetComponent<AudioSource> ().mute);
		// Escape toggles pause on and off. A third Escape followed by warning_cancel leaves the
		// game running with both panels shown.
		Do ("key Escape");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Active ("UI 3"));
		Do ("key Escape");
		Assert.Equal (1, Time.timeScale);
		Do ("key Escape", "press GamePlay.warning_cancel");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Active ("UI 5") && Active ("UI 9"));
		// Quitting from the pause panel returns to the level list with time scale back at 1, so
		// the next scene does not start frozen.
		Do ("press GamePlay.Pause", "press GamePlay.Quit_app");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void TimerCountsDownKeepsStarsAndOffersMoreTimeAtZero ()
	{
		Level ();
		timer t = Find ("Timer").GetComponent<timer> ();
		float left = timer.timeLeft;
		Do ("wait 5");
		Assert.Equal (left - 5, timer.timeLeft);
		Assert.Equal ("Time : " + (int)timer.timeLeft, Text ("Timer"));
		Assert.Equal (new[] { 1, 1, 1 }, t.stars);
		// Stars drop with the time left: at 20 seconds the third star is lost, and at zero only
		// one remains.
		timer.timeLeft = 20;
		Do ("wait 1");
		Assert.Equal (new[] { 1, 1, 0 }, t.stars);
		PlayerPrefs.SetInt ("Coin", 150);
		timer.timeLeft = 2;
		// At zero with 150 coins the more-time panel UI 12 appears. Buying costs 100 (150 to 50)
		// and sets timeLeft to 20.
		Do ("wait 2");
		Assert.True (Active ("UI 12"));
		Assert.Equal (new[] { 1, 0, 0 }, t.stars);
		Do ("press GamePlay.getMoreTime");
		Assert.Equal (20, timer.timeLeft);
		Assert.Equal (50, PlayerPrefs.GetInt ("Coin"));
		Assert.True (Active ("UI 5"));
		// With 50 coins left, the next run-out ends the level as TIME UP.
		timer.timeLeft = 1;
		Do ("wait 1");
		Assert.Equal ("TIME UP", Text ("Title"));
		Level ();
		PlayerPrefs.SetInt ("Coin", 150);
		timer.timeLeft = 1;
		// Declining the offer also ends the level as TIME UP and leaves the coins untouched.
		Do ("wait 1", "press GamePlay.cancelMoreTime");
		Assert.Equal ("TIME UP", Text ("Title"));
		Assert.Equal (150, PlayerPrefs.GetInt ("Coin"));
	}

	[Fact]
	public void MoreLifeCostsCoinsElseTheLevelFails ()
	{
		Level ();
		PlayerPrefs.SetInt ("Coin", 100);
		// A life costs 100 coins, so 100 coins give Life : 4 and leave 0. Pressing again with 0
		// coins fails the level on UI 1 and clears GameStart.
		Do ("press GamePlay.getMoreLife");
		Assert.Equal ("Life : 4", Text ("P_txt"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Coin"));
		Do ("press GamePlay.getMoreLife");
		Assert.True (Active ("UI 1"));
		Assert.False (GamePlay.GameStart);
		Level ();
		// Cancelling fails the level too, and after that getMoreLife takes no coins.
		Do ("press GamePlay.cancelMoreLife");
		Assert.True (Active ("UI 1"));
		Assert.False (Active ("UI 5"));
		PlayerPrefs.SetInt ("Coin", 100);
		Do ("press GamePlay.getMoreLife");
		Assert.Equal (100, PlayerPrefs.GetInt ("Coin"));
	}

	[Fact]
	public void ParkingWithEnoughStonesCompletesTheNewestLevelOnce ()
	{
		Level ();
		// z = 380 is the parking spot. With all 20 stones aboard, level 1 completes, Car1Level
		// goes from 0 to 1 and Star_1_0 records 3 stars.
		Drive (380);
		Assert.True (Active ("UI 0"));
		Assert.False (Active ("UI 5"));
		Assert.Equal ("LEVEL COMPLETE", Text ("Title"));
		Assert.Equal ("Stones : 20", Text ("Stones"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Car1Level"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Star_1_0"));
		Assert.Equal (Color.white, Find ("stars").transform.GetChild (2).GetComponent<Image> ().color);
		// Backing out and parking again does not raise Car1Level. Replaying level 1 with Car1Level
		// at 3 leaves it at 3, so only finishing the newest unlocked level advances progress.
		Drive (300);
		Drive (380);
		Assert.Equal (1, PlayerPrefs.GetInt ("Car1Level"));
		Open ("LevelSelection");
		PlayerPrefs.SetInt ("Car1Level", 3);
		Do ("press LevelSelection.Level1", "wait 3.5");
		Drive (380);
		Assert.Equal (3, PlayerPrefs.GetInt ("Car1Level"));
	}

	[Fact]
	public void TooFewStonesFailTheLevel ()
	{
		Level ();
		// Pushing fifteen stones ten units sideways leaves 5 aboard, too few to pass: the level
		// fails and nothing is saved.
		for (int i = 1; i <= 15; i++)
			Do ("move Stone" + i + " 10 0 0");
		Drive (380);
		Assert.Equal ("LEVEL FAILED", Text ("Title"));
		Assert.Equal ("Stones : 5", Text ("Stones"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Car1Level"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Star_1_0"));
	}

	[Fact]
	public void LevelTwentyEndsOnTheLastPanelAndEmptyFuelEndsALevel ()
	{
		Open ("LevelSelection");
		PlayerPrefs.SetInt ("Car1Level", 19);
		// Level 20 is the last. Parking there shows UI 2 instead of UI 0 and leaves Car1Level at
		// 19.
		Do ("press LevelSelection.Level20", "wait 3.5");
		Drive (380);
		Assert.True (Active ("UI 2"));
		Assert.False (Active ("UI 0"));
		Assert.Equal (19, PlayerPrefs.GetInt ("Car1Level"));
		GamePlay g = Level ();
		// Empty fuel ends the level on UI 0 within a short wait.
		g.fuel.value = 0;
		Do ("wait 0.1");
		Assert.True (Active ("UI 0"));
		Assert.Equal ("Fuel : 0", Text ("Fuel"));
	}

	[Fact]
	public void EndButtonsLoadTheNextLevelTheSameOneTheListOrTheMenu ()
	{
		Level ();
		Drive (380);
		// Next stores CurrentLevel 2 and reloads with Path2. Retry from pause keeps that level and
		// sets time scale back to 1.
		Do ("press GamePlay.Next", "wait 3.5");
		Assert.Equal (2, PlayerPrefs.GetInt ("CurrentLevel"));
		Assert.True (Active ("Path2(Clone)"));
		Assert.Equal ("LEVEL : 2", Text ("Distance_mesh"));
		Do ("press GamePlay.Pause", "press GamePlay.Retry", "wait 3.5");
		Assert.Equal (1, Time.timeScale);
		Assert.True (Active ("Path2(Clone)"));
		Do ("press GamePlay.Pause", "press GamePlay.Level");
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		Level ();
		Do ("press GamePlay.Pause", "press GamePlay.Menu");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void EachCoinPickupAddsAHundred ()
	{
		Level ();
		PlayerPrefs.SetInt ("Coin", 1000);
		// Each pickup adds 100 coins, so 1000 plus three pickups gives 1300.
		Do ("press GamePlay.coinCollect", "press GamePlay.coinCollect", "press GamePlay.coinCollect");
		Assert.Equal (1300, PlayerPrefs.GetInt ("Coin"));
	}

	[Fact]
	public void AdOpensTheChosenGameAndLevelEndShowsAnInterstitial ()
	{
		Level ();
		// AdNumber picks which game AD1 opens: 0 and 7 open different store pages, and 8 opens
		// none. Reaching the end of the level shows an interstitial.
		RandomAd.AdNumber = 0;
		string first = Do ("press GamePlay.AD1");
		RandomAd.AdNumber = 7;
		string last = Do ("press GamePlay.AD1");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=", first);
		Assert.NotEqual (first, last);
		RandomAd.AdNumber = 8;
		Assert.DoesNotContain ("OpenURL", Do ("press GamePlay.AD1"));
		Assert.Contains ("interstitial shown", Drive (380));
	}
}

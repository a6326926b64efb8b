/*
 * Checks the car selection and level list screens: paging between the two cars, buying car 2,
 * saving the chosen car, stars and unlocks per car, page turns and the back buttons. Progress is
 * set in PlayerPrefs before a screen opens and is read back from its buttons and images.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : Game
{
	[Fact]
	public void CarPagingShowsEachCarWithItsLockPriceAndStats ()
	{
		Open ("Vehicleselect");
		Assert.False (Interactable ("Prev"));
		Assert.True (Interactable ("Next"));
		Assert.Equal ("car1", Find ("Car").GetComponent<Image> ().overrideSprite.name);
		Assert.False (Find ("Lock").GetComponent<Image> ().enabled);
		Assert.False (Active ("Buy"));
		// Car 2 is the last car, so Next turns off, and car 2 shows a lock and a price of 20000.
		// busselection 1 jumps straight back to car 1.
		Do ("press CarSelection.right_bttn", "wait 1");
		Assert.Equal ("car2", Find ("Car").GetComponent<Image> ().overrideSprite.name);
		Assert.True (Find ("Lock").GetComponent<Image> ().enabled);
		Assert.Equal ("20000", Text ("CostText"));
		Assert.True (Interactable ("Prev"));
		Assert.False (Interactable ("Next"));
		// The speed bar's width is a negative size delta between -40 and -1.
		Assert.InRange (Find ("Speed").GetComponent<Image> ().rectTransform.sizeDelta.x, -40f, -1f);
		Do ("press CarSelection.busselection 1");
		Assert.Equal ("car1", Find ("Car").GetComponent<Image> ().overrideSprite.name);
		Assert.False (Interactable ("Prev"));
	}

	[Fact]
	public void BuyingCarTwoNeedsEnoughCoinsElseOpensTheStore ()
	{
		// 19999 is one short of the 20000 price, so buying opens the store instead. 25000 buys the
		// car and leaves 5000.
		PlayerPrefs.SetInt ("Coin", 19999);
		Open ("Vehicleselect");
		Do ("press CarSelection.right_bttn", "press CarSelection.Buy_bttn");
		Assert.True (Active ("StorePanel"));
		Assert.Equal (0, PlayerPrefs.GetInt ("car2"));
		PlayerPrefs.SetInt ("Coin", 25000);
		Open ("Vehicleselect");
		Do ("press CarSelection.right_bttn", "press CarSelection.Buy_bttn");
		Assert.Equal (5000, PlayerPrefs.GetInt ("Coin"));
		Assert.Equal (1, PlayerPrefs.GetInt ("car2"));
		Assert.Equal ("5000", Text ("TotalCoin"));
		Assert.False (Find ("Lock").GetComponent<Image> ().enabled);
		Assert.False (Active ("StorePanel"));
	}

	[Fact]
	public void DriveSavesOnlyAnUnlockedCarAndBackReturnsToTheMenu ()
	{
		Open ("Vehicleselect");
		// Drive on a locked car still goes to the level list but keeps car 1 saved.
		Do ("press CarSelection.right_bttn", "press CarSelection.Drive_bttn", "wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("car"));
		Assert.Equal ("LevelSelection", Application.loadedLevelName);
		PlayerPrefs.SetInt ("car2", 1);
		Open ("Vehicleselect");
		Do ("press CarSelection.right_bttn", "press CarSelection.Drive_bttn");
		Assert.Equal (2, PlayerPrefs.GetInt ("car"));
		Open ("Vehicleselect");
		Do ("key Escape", "wait 0.1");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	static bool White (string level, int star)
	{
		// Child 1 of a level button holds its star images, and a white star is one that has been
		// earned.
		return Find (level).transform.GetChild (1).GetChild (star).GetComponent<Image> ().color.Equals (Color.white);
	}

	[Fact]
	public void LevelListShowsStarsAndUnlocksOfTheSavedCar ()
	{
		// Car1Level 2 unlocks levels up to Level3. Star_1_0 at 3 lights all three stars of Level1
		// and Star_1_1 at 1 only the first star of Level2, so star keys hold the car and a
		// zero-based level index.
		PlayerPrefs.SetInt ("Car1Level", 2);
		PlayerPrefs.SetInt ("Star_1_0", 3);
		PlayerPrefs.SetInt ("Star_1_1", 1);
		PlayerPrefs.SetInt ("Car2Level", 5);
		Open ("LevelSelection");
		Assert.True (Interactable ("Level3"));
		Assert.False (Interactable ("Level4"));
		Assert.True (White ("Level1", 2));
		Assert.True (White ("Level2", 0));
		Assert.False (White ("Level2", 1));
		Assert.Equal ("10", Find ("Level10").transform.GetChild (0).GetComponent<Text> ().text);
		// Each page holds ten levels, so Level11 is hidden on the first page.
		Assert.False (Active ("Level11"));
		// Switching to car 2 reads Car2Level and that car's own star keys instead.
		PlayerPrefs.SetInt ("car", 2);
		Open ("LevelSelection");
		Assert.True (Interactable ("Level6"));
		Assert.False (Interactable ("Level7"));
		Assert.False (White ("Level1", 0));
	}

	[Fact]
	public void LevelPagesTurnByButtonsAndLongSideSwipes ()
	{
		Open ("LevelSelection");
		Do ("press LevelSelection.right_bttn");
		Assert.True (Active ("Level11"));
		Assert.False (Active ("Level10"));
		Do ("press LevelSelection.left_bttn");
		Assert.True (Active ("Level10"));
		// A 30-unit swipe is too short to turn a page, while 100 in either direction turns it.
		Do ("swipe -30");
		Assert.False (Active ("Level20"));
		Do ("swipe -100");
		Assert.True (Active ("Level20"));
		Assert.False (Active ("Level1"));
		Do ("swipe 100");
		Assert.True (Active ("Level1"));
	}

	[Fact]
	public void LevelButtonStartsThatLevelAndBackReturnsToCars ()
	{
		Open ("LevelSelection");
		// Every level loads the Level1 scene, and the chosen level is passed in CurrentLevel, here
		// 7.
		Do ("press LevelSelection.Level7", "wait 0.1");
		Assert.Equal ("Level1", Application.loadedLevelName);
		Assert.Equal (7, PlayerPrefs.GetInt ("CurrentLevel"));
		Open ("LevelSelection");
		Do ("press LevelSelection.LevelSelection_Back", "wait 0.1");
		Assert.Equal ("Vehicleselect", Application.loadedLevelName);
		Open ("LevelSelection");
		// Escape does the same as the back button.
		Do ("key Escape", "wait 0.1");
		Assert.Equal ("Vehicleselect", Application.loadedLevelName);
	}
}

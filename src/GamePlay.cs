/*
 * Runs one level, from loading it to showing the result. Start resets the shared static flags and
 * launches Initializ. Initializ loads the car and track from PlayerPrefs and TrollyManagement
 * tables, sets up the timer and HUD, and plays a countdown on UI[6]. It then sets GameStart and
 * enables car control. SetActiveItem switches UI panels by index, and lastUi records the shown
 * panel so dialogs can restore it. DistanceUpdate polls progress and fuel. LeveComplete and
 * levelFailed check GameStart and clear it, so the level ends only once. After that they save
 * progress and stars and show the end panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class GamePlay : MonoBehaviour
{
	public static bool GameStart;
	public static int ParkingAreaLeft;
	public static GameObject parkingBG;
	public static int levelDone;
	public static bool Task_1;
	
	public Sprite[] StartSprite;
	
	public GameObject[] UI;	
	public GameObject[] Players;
	public GameObject[] tut;
	public GameObject[] LevelPath;

	/// <summary>
	/// Recomputed in LeveComplete from the timer's three star flags before it is saved or shown.
	/// </summary>
	private int TotalStar = 3;
	
	
	public GameObject shadow;
	
	
	public GameObject Force;
	
	public GameObject EnemyContainer;
	public GameObject _EnemyPosition;
	
	public GameObject[] Enemy_;

	[HideInInspector]
	public GameObject PlayerVehicle;
	[HideInInspector]
	public int CarNumber;
	
	public GameObject stars;
	
	public GameObject trackPostion;
	
	[HideInInspector]
	public int currentlevel;
	
	private TrollyManagement trollyData;
	
	// UI Element
	Text PText;
	Text fps;
	Text parking_txt;
	Text Coin_txt;
	Text Distance_Text;
	
	
	bool sceneLoaded;
	bool showTime;
	
	GameObject player;
	/// <summary>
	/// The next level this car has not yet cleared, set in loadCar. LeveComplete advances saved
	/// progress only when the level just played equals this value.
	/// </summary>
	int newestLevel;

// Time for each level
	int[,] levelTimer = {
		{50,65,46,70,70,75,90,100,120,105,95,100,130,135,115,120,125,165,150,180},
		{50,50,50,50,50,50,50,50,50,50,50,50,100,100,100,100,100,150,150,150}
	};
	
	private int life;
	/// <summary>
	/// Index of the panel last shown through SetActiveItem. 9 stands for the in-game pair {5,9}.
	/// </summary>
	private int lastUi;
	private int totalCoin;
	
	/// <summary>
	/// Reusable buffer of UI indices that is passed to SetActiveItem.
	/// </summary>
	private int[] tempObj;
	private int[] newvalue;
	
	private int randomNumber;
	private int nextValue;
	/// <summary>
	/// Zero until the first DistanceUpdate sample, which then becomes the 100% reference.
	/// </summary>
	private float startDistance;
	
	public Slider totalPath;
	public Slider fuel;
	
	bool newValue;
	bool playerPlaced;
	
	
	soundControll soundhandler;
	
	timer _timer;
	
	StoneTrigger stoneTringger;
	
	GameObject carload;
	
	AD Ad;
	
	// Use this for initialization
	void Start ()
	{
		Ad = (AD)GetComponent (typeof(AD));
		
		Task_1  = false;
		
		GameStart = false;
		
		Time.timeScale = 1;
		
		sceneLoaded = false;
		levelDone = 0;
		StartCoroutine (Initializ ());
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		soundhandler = transform.GetComponent<soundControll> ();
		
		soundhandler.sound_ ();
		
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		
		// Escape works as a pause toggle only after the countdown has finished and while the level
		// is running. UI[3] being active is taken as the paused state.
		if (Input.GetKeyDown (KeyCode.Escape) && sceneLoaded && GameStart) {
			
			RandomAd.AdLoaded = false;
			if (!UI [3].activeSelf) {
				Time.timeScale = 0;
				tempObj = new int[]{3};
				SetActiveItem (tempObj);
				soundhandler.muteSound ();
				
			} else {
				Time.timeScale = 1;
				tempObj = new int[]{5,9};
				SetActiveItem (tempObj);
				
				lastUi = 9;
				soundhandler.muteSound ();
			}
		}
	}
	
	
	IEnumerator Initializ ()
	{
		// Must be fetched before loadCar, which indexes trollyData tables. loadCar must run before
		// loadGameAssets, which reads CarNumber and currentlevel.
		trollyData = GetComponent<TrollyManagement>();
		_timer = (timer)FindObjectOfType (typeof(timer));
		
		loadCar ();
		loadGameAssets ();
		stoneTringger = (StoneTrigger)FindObjectOfType (typeof(StoneTrigger));
		
		
		tempObj = new int[]{6};
		SetActiveItem (tempObj);
		lastUi = 6;
		
		
		yield return new WaitForSeconds (0.1f);
		
		// Components are looked up by type name. If any of them is missing on the car prefab, the
		// enable calls below throw.
		MonoBehaviour carController = PlayerVehicle.GetComponent ("CarController") as MonoBehaviour;
		
		MonoBehaviour carAudio = PlayerVehicle.GetComponent ("CarAudio") as MonoBehaviour;
		
		MonoBehaviour carUserControl = PlayerVehicle.GetComponent ("CarUserControl") as MonoBehaviour;
		
		
		
		carController.enabled = true;
		
		carAudio.enabled = true;
		carUserControl.enabled = true;
		// PlayerPrefs.GetFloat returns 0 when "VolumeLevel" was never saved, so the audio would be
		// silent.
		transform.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("VolumeLevel");
		transform.GetComponent<AudioSource> ().enabled = true;
		yield return new WaitForSeconds (1f);


		
		int uicheck = PlayerPrefs.GetInt ("UIcheck");
		
		
		// Countdown: 0.1 s plus 1 s after start the first sprite shows, 1 s later the second, and
		// 1 s after that play begins, about 3.1 s in all.
		UI [6].gameObject.GetComponent<Image> ().overrideSprite = StartSprite [0];
		
		yield return new WaitForSeconds (1f);
		
		UI [6].gameObject.GetComponent<Image> ().overrideSprite = StartSprite [1];
		
		yield return new WaitForSeconds (1f);
		GameStart = true;
		


		updateStatus ();
		// The tutorial panel shows on level 1 while "UIcheck" is at most 5. hideTutorial
		// increments that count, so the tutorial appears until it has been dismissed six times.
		if (currentlevel == 1 && uicheck <= 5) {
			tempObj = new int[]{5,9,10};
			SetActiveItem (tempObj);
			tutorial ();
			lastUi = 3;
			
		} else {
			tempObj = new int[]{5,9};
			SetActiveItem (tempObj);
			lastUi = 9;
			
		}
		// Physics is enabled only now, so the car stays still during the countdown.
		PlayerVehicle.GetComponent<Rigidbody>().isKinematic = false;
		sceneLoaded = true;
		StartCoroutine (DistanceUpdate ());
		Ad.RequestInterstitial ();
	}


	public void updateStatus ()
	{
		
			PText.text = "Life : " + life;
		// Stones needed = percentage of 20. Example: level 3 has 40, so 40/100f*20 = 8.
		// currentlevel must be at least 1.
		float requiredStones = trollyData.stonePersentage[currentlevel-1]/100f*20;
		Debug.Log(requiredStones);
			parking_txt.text = requiredStones + "";
		Distance_Text.text = "LEVEL : " + currentlevel;

	}
	public void tutorial ()
	{
		int playerControl = PlayerPrefs.GetInt ("Controller");
		if (currentlevel > 1)
			return;
		// A "Controller" setting of 0 selects tut[1]; any other value selects tut[0].
		if (playerControl == 0) {
			
			tut [1].SetActive (true);
			tut [0].SetActive (false);
		} else {
			tut [1].SetActive (false);
			tut [0].SetActive (true);
		}
	}
		public void fuelStats()
		{
			if (fuel.value == 0) {
			Debug.Log("LevelFailed");
		}
		
		}
	
	public void hideTutorial ()
	{
		Debug.Log("hideTut");
		PlayerPrefs.SetInt ("UIcheck", (PlayerPrefs.GetInt ("UIcheck") + 1));
		tempObj = new int[]{5,9};
		SetActiveItem (tempObj);
		
		lastUi = 9;
	}



//Player pickup coin
	public void coinCollect ()
	{



		// totalCoin is the running total for this session; each pickup adds 100 to the saved balance.
		totalCoin += 100;
		
		int currentCoin = PlayerPrefs.GetInt ("Coin") + 100;
		
		PlayerPrefs.SetInt ("Coin", currentCoin);
		
		Debug.Log (totalCoin);
		
		updateStatus ();
		
	}
		public void arrowDistance(int i)
		{
		}

	public void loadCar ()
	{
		// Precondition: "car" is 1 or 2. Players, fuel rows and levelTimer rows are all indexed
		// with CarNumber-1.
		CarNumber = PlayerPrefs.GetInt ("car");
		Debug.Log (CarNumber + " CarNumber");
		if (CarNumber == 1) 
		{
			newestLevel = PlayerPrefs.GetInt ("Car1Level")+1;
			Debug.Log(newestLevel + " levelname");
		}
		else if (CarNumber == 2) 
		{
			newestLevel = PlayerPrefs.GetInt ("Car2Level")+1;
			Debug.Log(newestLevel + " levelname");
		}
		else 
		{
			newestLevel = PlayerPrefs.GetInt ("LevelCompleted")+1;
		}

		currentlevel = PlayerPrefs.GetInt ("CurrentLevel");
		Debug.Log (trollyData.levelTrack[currentlevel-1]);

		Instantiate(LevelPath[trollyData.levelTrack[currentlevel-1]],trackPostion.transform.position,trackPostion.transform.rotation);

		// The fuel slider starts full at 1.5 times the table value. Example: car 1, level 1 gives
		// 75*1.5 = 112.5.
		fuel.maxValue = trollyData.fuel[CarNumber-1][currentlevel-1]*1.5f;
		fuel.value = trollyData.fuel[CarNumber-1][currentlevel-1]*1.5f;
		PlayerVehicle = Instantiate (Players [CarNumber - 1], transform.position, transform.rotation) as GameObject;
		// Parents this object to the car so that its transform follows the car. DistanceUpdate
		// measures from this transform.
		transform.parent = PlayerVehicle.transform;
		
		
		
		PlayerPrefs.SetString ("carName", PlayerVehicle.name);
		GameStart = false;
		
		ParkingTrigger.PlayerCar = PlayerVehicle;
		newvalue = new int[_EnemyPosition.transform.childCount];
		for (int i =0;i<_EnemyPosition.transform.childCount;i++)
		{
			newvalue[i] = 100;
			// Hides the path-marker meshes; only their transforms are used for placement and
			// distance.
			_EnemyPosition.transform.GetChild(i).GetComponent<Renderer> ().enabled = false;

		}
		
		// playerPlaced makes only the first entry apply, so the car is placed on
		// levelPath[level-1][0].
		for (int x = 0; x < trollyData.levelPath [currentlevel-1].Length; x++) {
			if(!playerPlaced){
				playerPlaced = true;
				PlayerVehicle.transform.rotation = _EnemyPosition.transform.GetChild(trollyData.levelPath[currentlevel-1][x]).transform.rotation;
				PlayerVehicle.transform.position = _EnemyPosition.transform.GetChild(trollyData.levelPath[currentlevel-1][x]).transform.position;
			}
			
			
		}
		
	}
	
	IEnumerator DistanceUpdate ()
	{	
		yield return new WaitForSeconds (0.05f);
		
		
		// Measures distance to the second path marker. The slider shows the remaining share of the
		// starting distance. Example: start 200 and now 50 gives 25.
		float dist = Vector3.Distance (_EnemyPosition.transform.GetChild (trollyData.levelPath [currentlevel-1][1]).transform.position, transform.position);
		if (startDistance == 0) {
			startDistance = dist;
		}

		totalPath.value = (dist / startDistance) * 100;
		// Running out of fuel ends the level through LeveComplete, which decides success by stones
		// collected.
		if(fuel.value == 0){
			LeveComplete();
		}
		
		// Restarts itself every 0.05 s. WaitForSeconds uses scaled time, so this polling stops
		// while Time.timeScale is 0.
		StartCoroutine (DistanceUpdate ());
	}
	
	
	public void loadGameAssets ()
	{
		timer.currentLevel = currentlevel;
		
		
		// The remaining time is static and shared with timer.
		timer.timeLeft = levelTimer [CarNumber - 1,currentlevel - 1];
		
		StartCoroutine (_timer.updateTimeStat ());
		
		
		life = 3;
		
		// The HUD texts are found by object name, and each of them must exist in the scene.
		PText = GameObject.Find ("P_txt").GetComponent<Text> ();
		
		PText.resizeTextMaxSize = 12;
		parking_txt = GameObject.Find ("parking_txt").GetComponent<Text> ();
		Distance_Text = GameObject.Find ("Distance_mesh").GetComponent<Text> ();
		Distance_Text.resizeTextForBestFit = true;
		Distance_Text.resizeTextMaxSize = 12;
		Distance_Text.horizontalOverflow = HorizontalWrapMode.Overflow;
		
		updateStatus ();
		
	}
	
	
	
	
	public void warning_cancel ()
	{
		
		Time.timeScale = 1;
		RandomAd.AdLoaded = false;
		// Restores whichever panel was showing before the dialog. 9 restores the in-game pair
		// {5,9}.
		if (lastUi == 9) {
			tempObj = new int[]{5,9};
			SetActiveItem (tempObj);
		} else {
			tempObj = new int[]{lastUi};
			SetActiveItem (tempObj);
		}
		
	}
	
	public void Quit_app ()
	{
		Time.timeScale = 1;
		
		Application.LoadLevel ("LevelSelection");
	}
	
	public void enemyDown ()
	{
		tempObj = new int[]{5};
		SetActiveItem (tempObj);
		
		lastUi = 5;
	}
	
	
	public void getMoreLife ()
	{
		// Ignored once the level has ended or the failed panel (1) is already up.
		if (!GameStart || lastUi == 1) {
			return;
		}
		
		PlayerVehicle.GetComponent<Rigidbody> ().drag = 0.05f;
		
		// An extra life costs 100 saved coins. Without enough coins the level fails instead.
		if (PlayerPrefs.GetInt ("Coin") >= 100) {
			life++;
			int currentCoin = PlayerPrefs.GetInt ("Coin");
			PlayerPrefs.SetInt ("Coin", currentCoin - 100);
			updateStatus ();	
			tempObj = new int[]{5,9};
			SetActiveItem (tempObj);
			
			lastUi = 5;
		} else {
			levelFailed ();
		}
		
	}
	
	public void cancelMoreLife ()
	{
		levelFailed ();
	}
	
	public void getMoreTimePanel ()
	{
		// Offers the more-time panel only if the player can pay for it. Otherwise the time-up
		// result is shown.
		if (PlayerPrefs.GetInt ("Coin") >= 100) {
			tempObj = new int[]{12};
			SetActiveItem (tempObj);
			lastUi = 12;
		} else {
			Timeup ();
		}
	}
	
	public void getMoreTime ()
	{
		if (!GameStart) {
			return;
		}
		
		PlayerVehicle.GetComponent<Rigidbody> ().drag = 0.05f;
		
		if (PlayerPrefs.GetInt ("Coin") >= 100) {
			// 100 coins buy 20 more units on the shared timer.
			timer.timeLeft += 20;
			int currentCoin = PlayerPrefs.GetInt ("Coin");
			PlayerPrefs.SetInt ("Coin", currentCoin - 100);
			updateStatus ();	
			tempObj = new int[]{5,9};
			SetActiveItem (tempObj);
			lastUi = 5;
		} else {

			Timeup ();
		}
	}
	
	public void cancelMoreTime ()
	{
		Timeup ();
	}
	
	
	public void SetActiveItem (int[] obj)
	{
		
		// First hides every UI entry, skipping null ones, then shows each one whose index is
		// listed. Example: {5,9} leaves only 5 and 9 visible. A listed index that is null or out
		// of range is never shown.
		for (int i = 0; i < UI.Length; i++) {
			if (UI [i]) {
				UI [i].SetActive (false);
			}
			for (int x = 0; x < obj.Length; x++) {
				if (obj [x] == i) {
					UI [i].SetActive (true);
				}
			}
		}
		
	}
	
	public void DeleteUnusedItem (GameObject[] obj, int carN)
	{
		// Destroys every object in obj except the one at position carN.
		int counter = 0;
		foreach (GameObject g  in obj) {
			if (counter == carN) {
				counter++;
				continue;
			}
			
			counter++;
			
			Destroy (g);
		}
	}
	
	public void Pause ()
	{
			Ad.ShowInterstitial();
		RandomAd.AdLoaded = false;
		Debug.Log ("Pause");
		// A timeScale of 0 freezes physics and the scaled-time coroutines until Resume or
		// warning_cancel sets it back to 1.
		Time.timeScale = 0;
		tempObj = new int[]{3};
		SetActiveItem (tempObj);
		lastUi = 3;
		
		soundhandler.muteSound ();
	}
	
	public void Resume ()
	{
		Time.timeScale = 1;
		tempObj = new int[]{5, 9};
		SetActiveItem (tempObj);
		lastUi = 9;
		soundhandler.muteSound ();
		Ad.RequestInterstitial ();
	}
	
	public void Next ()
	{
		Debug.Log ("Next");
		// Stores the next level, and the reloaded scene reads it back in loadCar.
		PlayerPrefs.SetInt ("CurrentLevel", (currentlevel + 1));
		
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void Retry ()
	{
		Time.timeScale = 1;
		Application.LoadLevel (Application.loadedLevelName);
		
		Debug.Log ("Retry");
	}
	
	public void Level ()
	{
		
		Debug.Log ("Level");
		Time.timeScale = 1;
		
		Application.LoadLevel("LevelSelection");
		
	}
	
	
	public void Menu ()
	{
		Debug.Log ("Menu");
		
		Time.timeScale = 1;
		
		Application.LoadLevel ("MainMenu");
	}
	
	public void LeveComplete ()
	{
		if (!GameStart) {
			return;
		}
		GameStart = false;
		Debug.Log(PlayerPrefs.GetInt("Star_"+CarNumber+"_"+(currentlevel-1)));
		float requiredStones = trollyData.stonePersentage[currentlevel-1]/100f*20;
		Debug.Log(requiredStones + " " + stoneTringger._totalStone());
		// Success requires at least the required number of collected stones. Saved progress
		// advances only when the player clears their newest level and it is below 20.
		if (requiredStones <= stoneTringger._totalStone())
		{
			if (newestLevel == currentlevel) {
				if(currentlevel<20){
					if (CarNumber == 1) {
						PlayerPrefs.SetInt ("Car1Level", (PlayerPrefs.GetInt ("Car1Level") + 1));
					} else if (CarNumber == 2) {
						PlayerPrefs.SetInt ("Car2Level", (PlayerPrefs.GetInt ("Car2Level") + 1));
					} else {
						PlayerPrefs.SetInt ("LevelCompleted", (PlayerPrefs.GetInt ("LevelCompleted") + 1));
					}
				}
			}
			
			TotalStar = 0;
			// Counts the timer's star flags that equal 1. The star images are then tinted white
			// for earned stars and gray for the rest.
			for(int i=0;i<3;i++)
			{
				if(_timer.stars[i]==1)
				{
					TotalStar++;
				}
			}
			for (int i =0;i<stars.transform.childCount;i++)
			{
				if(i<TotalStar)
				{
					stars.transform.GetChild(i).GetComponent<Image>().color = Color.white;
				}else{
					stars.transform.GetChild(i).GetComponent<Image>().color = Color.gray;
				}
				
			}
			UI [0].GetComponent<LevelEndStat> ().UpdateScore (TotalStar, stoneTringger._totalStone (), true, "LEVEL FAILED");
			
			// The star key combines the car number and a zero-based level. Example: car 1, level 3
			// gives "Star_1_2".
			PlayerPrefs.SetInt("Star_"+CarNumber+"_"+(currentlevel-1),TotalStar);
			Debug.Log("LEVEL COMPLETE");
		} else {
			UI [0].GetComponent<LevelEndStat> ().UpdateScore (0, stoneTringger._totalStone (), false, "LEVEL FAILED");
			
			PlayerPrefs.SetInt("Star_"+CarNumber+"_"+(currentlevel-1),0);
			Debug.Log("LEVEL FAIELD");
		}
		UI [0].GetComponent<LevelEndStat> ().UpdateFuelTime (  timer.timeLeft, fuel.value);
		
		Debug.Log (stoneTringger._totalStone ());
		
		
		
		
		// The last level shows panel 2 instead of the usual end panel 0.
		if (currentlevel == 20) {
			tempObj = new int[]{2};
			SetActiveItem (tempObj);
			lastUi = 2;
		} else {
			tempObj = new int[]{0};
			
			SetActiveItem (tempObj);
			lastUi = 0;
		}
		
		
		
		
		saveScore (1);
		
		Ad.ShowInterstitial ();
		
	}
	
	public void Timeup ()
	{
		if (!GameStart) {
			return;
		}
		// Fills the end panel with a time-up result and shows an interstitial.
		UI [0].GetComponent<LevelEndStat> ().UpdateScore (0, 0, false, "TIME UP");
		
		Ad.ShowInterstitial ();
	}
	
	
	public void levelFailed ()
	{
		if (!GameStart) {
			return;
		}
		GameStart = false;
		tempObj = new int[] { 1 };
		
		lastUi = 1;
		SetActiveItem (tempObj);
		
		saveScore (2);
		
		Ad.ShowInterstitial ();
	}
	
	public void saveScore (int gameState)
	{
	}
	
	
	public IEnumerator showScore ()
	{
		
		// Raises drag to slow the car, then makes it kinematic after 2 s. Each pass toggles
		// showTime, so the time text is rewritten every other pass, about every 4 s.
		PlayerVehicle.GetComponent<Rigidbody> ().drag = 5;
		yield return new WaitForSeconds (2);
		PlayerVehicle.GetComponent<Rigidbody> ().isKinematic = true;
		
		Text score = GameObject.Find ("score_txt").GetComponent<Text> ();
		if (!showTime) {
			score.text = "Time : " + (int)timer.timeLeft;
		}
		showTime = !showTime;
		
		StartCoroutine (showScore ());
	}
	void Achivement()
		
	{
		int level = PlayerPrefs.GetInt("Car1Level");
		if (level >= 10) {
		}
		if (level >= 20) {
		}
		int totalScore = PlayerPrefs.GetInt("TotalScore");
		if(totalScore >= 100000)
		{
		}
		if(totalScore >= 200000)
		{
		}
		if(totalScore >= 500000)
		{
		}
	}
	
	public void AD1(){
		// Opens a store page chosen by RandomAd.AdNumber 0–7. Any other value does nothing.
		if(RandomAd.AdNumber==0){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.cityhelicoptersimulatorgame");
		}else if(RandomAd.AdNumber==1){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflypilotsimulator&hl=en");
		}else if(RandomAd.AdNumber==2){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightflysim");
		}else if(RandomAd.AdNumber==3){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.flightsimulator&hl=en");
		}else if(RandomAd.AdNumber==4){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.forageharvestersimulator");
		}else if(RandomAd.AdNumber==5){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.hillClimbdirttrucker");
		}else if(RandomAd.AdNumber==6){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.planeparkingsimulator");
		}else if(RandomAd.AdNumber==7){
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.dordelix.trainsimulatordrive");
		}
		
	}
}

/*
 * Drives the vehicle-selection screen. Start reads the saved coins and the per-car unlock flags
 * from PlayerPrefs. Every navigation or purchase then goes through checkLockIcon, which re-reads
 * those flags and sets the arrow buttons, car sprite, lock icon and buy and cost widgets for the
 * current carNumber. Update moves three stat bars toward the current car's row of specsSize.
 * Buy_bttn spends coins and writes the unlock flag, and Drive_bttn stores the chosen car and loads
 * level selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour {

	public GameObject _Camera;
	public float smooth;
	public static string player_car;
	public static int carNumber;
    public Text TotalCoin;
	public Text insufficient;
	public Image[] lockIcon;
	public Button buy;
	public GameObject[] CostText;
	public GameObject[] BuyText;

	private Vector3 newPosition;
	private Button carButton1;
	private Button carButton2;
	private Button carButton3;
	private int totalCoins;

	/// <summary>
	/// Indexed by carNumber (1 or 2), so slot 0 is unused; 1 means unlocked, and loadGameData
	/// overwrites slots 1 and 2 from the "car1" and "car2" prefs.
	/// </summary>
	private int[] iconOnOff=new int[]{0,1,1};
	/// <summary>
	/// Also indexed by carNumber: car 1 costs 0 and car 2 costs 20000.
	/// </summary>
	private int[] price=new int[]{0,0,20000};
	public Sprite[]car;
	public Image car_;
	public GameObject storePanel;
	public Image[] specs;
	/// <summary>
	/// The row is chosen by carNumber-1 and each column is the target width of specs[0], specs[1]
	/// or specs[2].
	/// </summary>
	public int[,] specsSize=new int[,]{{-50,-60,-80},
		{-40,-50,-70},{-100,-130,-105},
		{-80,-110,-90},{-70,-100,-110},
		{-50,-110,-95},{-40,-100,-90}};

	void Awake(){
	}

	// Use this for initialization
	void Start () 
	{
		totalCoins = PlayerPrefs.GetInt ("Coin");
		loadGameData ();
        TotalCoin.text = totalCoins + string.Empty;

        // Both buttons must be found before checkLockIcon runs, because it sets their interactable
        // state.
        carButton1=GameObject.Find("Prev").GetComponent<Button>();
		carButton2=GameObject.Find("Next").GetComponent<Button>();

		carNumber=1;
		checkLockIcon ();

		// Unpauses audio when the saved preference says sound is on (0) but the listener is still
		// paused.
		if(PlayerPrefs.GetInt("soundOnOff")==0 && AudioListener.pause)
		{
			AudioListener.pause = false;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		changeStat ();
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MainMenu");
		}
	}

	void loadGameData()
	{
		int _car1 = PlayerPrefs.GetInt("car1");
		int _car2 = PlayerPrefs.GetInt("car2");
		iconOnOff[1] = _car1;
		iconOnOff[2] = _car2;
	}

	void changeStat()
	{
		// Lerp with t = deltaTime closes that fraction of the remaining gap each frame, so the bar
		// eases in: a width of -50 heading to -40 with deltaTime 0.02 becomes -49.8.
		float specSize1 = Mathf.Lerp (specs [0].rectTransform.sizeDelta.x, specsSize[carNumber-1, 0], 1f * Time.deltaTime);
		float specSize2 = Mathf.Lerp (specs [1].rectTransform.sizeDelta.x, specsSize[carNumber-1, 1], 1f * Time.deltaTime);
		float specSize3 = Mathf.Lerp (specs [2].rectTransform.sizeDelta.x, specsSize[carNumber-1, 2], 1f * Time.deltaTime);

		specs[0].rectTransform.sizeDelta=new Vector2 (specSize1, specs[0].rectTransform.sizeDelta.y);
		specs[1].rectTransform.sizeDelta=new Vector2 (specSize2, specs[1].rectTransform.sizeDelta.y);
		specs[2].rectTransform.sizeDelta=new Vector2 (specSize3, specs[2].rectTransform.sizeDelta.y);

	}

	public void left_bttn()
	{
		if (carNumber > 1)
		{
			carNumber--;
			checkLockIcon ();
		}
	}

	public void right_bttn()
	{
		if (carNumber < 2)
		{
			carNumber++;
			checkLockIcon ();
		}
	}

	public void store()
	{
		
	}

	public void busselection(int busNumber)
	{
		carNumber=busNumber;
		checkLockIcon ();
	}

	public void Drive_bttn()
	{
		if (carNumber == 1 && iconOnOff[carNumber] == 1)
		{
			PlayerPrefs.SetInt ("car", 1);
		}
		if (carNumber == 2 && iconOnOff[carNumber] == 1)
		{
			PlayerPrefs.SetInt ("car", 2);
		}

		Application.LoadLevel ("LevelSelection");
	}

	public void Buy_bttn()
	{
		// Example: with 25000 coins, buying car 2 saves 5000 coins and "car2"=1, and checkLockIcon
		// then reloads the flag and hides the lock.
		if (totalCoins >= price [carNumber]) 
		{
			int diffrence = totalCoins - price [carNumber];
			PlayerPrefs.SetInt ("Coin", diffrence);
			if (carNumber == 1) {
				PlayerPrefs.SetInt ("car1", 1);
			}
			if (carNumber == 2) {
				PlayerPrefs.SetInt ("car2", 1);
			}
			checkLockIcon ();
            TotalCoin.text = diffrence + string.Empty;
		}
		else
		{
			storePanel.SetActive (true);
		}
	}

	public void Select_bttn()
	{
		Debug.Log ("Select_bttn");
	}

	public void Back_bttn()
	{
		Application.LoadLevel ("MainMenu");
	}

	public void checkLockIcon()
	{
		if (carNumber == 1)
		{
			// carButton1 is "Prev", turned off on car 1; carButton2 is "Next", turned off on car 2.
			carButton1.interactable = false;
		}
		else
		{
			carButton1.interactable = true;
		}
		if (carNumber == 2)
		{
			carButton2.interactable = false;
		}
		else
		{
			carButton2.interactable = true;
		}

		// The sprite array is zero-based, hence carNumber-1.
		car_.overrideSprite = car [carNumber - 1];
		storePanel.SetActive (false);
		// Reloading the flags here lets a purchase just written by Buy_bttn show as unlocked
		// straight away.
		loadGameData ();
		if (iconOnOff [carNumber] == 1)
		{
			lockIcon [0].enabled = false;
			buy.interactable = false;
			BuyText [0].transform.parent.transform.gameObject.SetActive (false);
			CostText [0].transform.parent.transform.gameObject.SetActive (false);
		} 
		else 
		{
			// Only car 2's cost panel is switched on here; for car 1 it keeps whatever state it
			// already had.
			if(carNumber == 2)
			{
				CostText [0].transform.parent.transform.gameObject.SetActive (true);
			}
			CostText [0].GetComponent<Text> ().text = price [carNumber] + string.Empty;
			lockIcon [0].enabled = true;
			buy.interactable = true;
			BuyText [0].transform.parent.transform.gameObject.SetActive (true);
		}
	}

	public void storeBttn()
	{
	}
}

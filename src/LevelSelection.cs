/*
 * Builds the level-selection grid for the car saved in "car". Each button's stars are tinted from
 * the "Star_<car>_<level>" prefs, and buttons are unlocked up to the saved progress. The buttons
 * are split into two pages of ten. LevelNumber (0 or 1) tracks the current page and levelBttn
 * shows it, driven by the arrow buttons or a horizontal swipe. Each LevelN handler stores
 * CurrentLevel and loads the same scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour 
{
	public Image btnContainer;
	public float smooth;
	private int LevelNumber;
	public float minSwipeDistY;
	public float minSwipeDistX;
	private Vector2 startPos;
	private int carNumber;
	// Use this for initialization
	void Start () 
	{
	
		carNumber = PlayerPrefs.GetInt ("car");
		Debug.Log (PlayerPrefs.GetInt ("Star_" + carNumber + "_" + 0));
		for (int i = 0; i < btnContainer.transform.childCount; i++) 
		{
			for (int j = 0; j < btnContainer.gameObject.transform.GetChild (i).transform.GetChild (1).transform.childCount; j++) 
			{
			
				// Each button's child 1 holds its star images; star j is white when j is below the
				// saved count, so a count of 2 whitens stars 0 and 1 and greys the rest.
				if (j < PlayerPrefs.GetInt ("Star_" + carNumber + "_" + i)) {

					btnContainer.gameObject.transform.GetChild (i).transform.GetChild (1).transform.GetChild (j).GetComponent<Image> ().color = Color.white;
				} 
				else 
				{
					btnContainer.gameObject.transform.GetChild (i).transform.GetChild (1).transform.GetChild (j).GetComponent<Image> ().color = Color.gray;
				}
			}
		}
		// Every button except the first is locked here, then re-enabled below up to the saved
		// progress.
		for (int i = 1; i < btnContainer.transform.childCount; i++) 
		{
			btnContainer.gameObject.transform.GetChild (i).GetComponent<Button> ().interactable = false;
		}
		if (carNumber == 1) 
		{
			// The bound is inclusive: a "Car1Level" of 3 enables buttons 0 to 3.
			for (int i = 0; i <= PlayerPrefs.GetInt ("Car1Level"); i++) 
			{
				btnContainer.gameObject.transform.GetChild (i).GetComponent<Button> ().interactable = true;
				for (int j = 0; j < PlayerPrefs.GetInt ("Star_" + carNumber + "_" + i); j++) 
				{
					btnContainer.gameObject.transform.GetChild (i).transform.GetChild (1).transform.GetChild (j).GetComponent<Image> ().color = Color.white;
				}
			}
		} 
		else if (carNumber == 2)
		{
			for (int i = 0; i <= PlayerPrefs.GetInt ("Car2Level"); i++) 
			{
				btnContainer.gameObject.transform.GetChild (i).GetComponent<Button> ().interactable = true;
			}
		} 
		else 
		{
			// Car numbers other than 1 and 2 take their progress from "LevelCompleted".
			for (int i = 0; i <= PlayerPrefs.GetInt ("LevelCompleted"); i++) 
			{
				btnContainer.gameObject.transform.GetChild (i).GetComponent<Button> ().interactable = true;
			}
		}

		transform.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("VolumeLevel");
		transform.GetComponent<AudioSource> ().enabled = true;

		for (int i=0;i<btnContainer.gameObject.transform.childCount;i++)
		{
			// The screen opens on page one, so buttons from index 10 on are hidden; each button's
			// child 0 gets its 1-based label.
			if (i >= 10) {
				btnContainer.gameObject.transform.GetChild (i).gameObject.SetActive (false);
			}
			btnContainer.gameObject.transform.GetChild (i).transform.GetChild (0).GetComponent<Text>().text=string.Empty+(i+1);
		}
		if(PlayerPrefs.GetInt("soundOnOff")==0 && AudioListener.pause)
		{
			AudioListener.pause = false;
		}
	}

	/// <summary>
	/// Page 1 shows indices 0 to 9 and page 2 shows 10 and above; every button is hidden first,
	/// then the page's buttons are shown.
	/// </summary>
	void levelBttn(int level)
	{
		for (int i = 0; i < btnContainer.gameObject.transform.childCount; i++) 
		{
			btnContainer.gameObject.transform.GetChild (i).gameObject.SetActive (false);
			if (level == 1 && i < 10) {
				btnContainer.gameObject.transform.GetChild (i).gameObject.SetActive (true);
			} else if (level == 2 && i >= 10) {
				btnContainer.gameObject.transform.GetChild (i).gameObject.SetActive (true);
			}
		}
	}
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("Vehicleselect");
		}
		if (Input.touchCount > 0)
		{
			// Only the first touch is read; the position saved at Began is compared with the
			// position at Ended.
			Touch touch = Input.touches[0];

			switch (touch.phase)
			{
			case TouchPhase.Began:
				startPos = touch.position;
				break;

			case TouchPhase.Ended:
				// The vertical distance and direction are computed, but neither branch acts on
				// them.
				float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
				if (swipeDistVertical > minSwipeDistY) 
				{
					float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
					if (swipeValue > 0) {
						//rising movement
					}
					else if (swipeValue < 0) {
						//falling movement
					}
				}

				float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
				// Example: a start x of 100, an end x of 400 and a minSwipeDistX of 200 give a
				// distance of 300 and a sign of +1. A rightward swipe returns from page 2 to page
				// 1, and a leftward one goes from page 1 to page 2.
				if (swipeDistHorizontal > minSwipeDistX) 
				{
					float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
					if (swipeValue > 0) 
					{
						if (LevelNumber == 1) 
						{
							LevelNumber--;
							levelBttn(1);

							Debug.Log ("left_bttn");
						}
					}
					else if (swipeValue < 0) 
					{
						if (LevelNumber == 0)
						{
							LevelNumber++;
							levelBttn(2);
							Debug.Log ("right_bttn");
						}
					}
				}
				break;
			}
		}
	}

	void changeStat()
	{

	}

	public void left_bttn()
	{
		Debug.Log (LevelNumber);
		if (LevelNumber == 1) 
		{
			LevelNumber = 0;
			levelBttn(1);

			Debug.Log ("left_bttn");
		}
	}

	public void right_bttn()
	{
		Debug.Log (LevelNumber);
		if (LevelNumber == 0)
		{
			LevelNumber = 1;
			levelBttn(2);
			Debug.Log ("right_bttn");
		}
	}

	/// <summary>
	/// Level1 to Level20 differ only in the CurrentLevel value stored before loading the shared
	/// "Level1" scene.
	/// </summary>
	public void Level1()
	{
		Debug.Log ("Load Level 1");
		PlayerPrefs.SetInt ("CurrentLevel", 1);
		Application.LoadLevel ("Level1");
	}

	public void Level2()
	{
		Debug.Log ("Load Level 2");
		PlayerPrefs.SetInt ("CurrentLevel", 2);
		Application.LoadLevel ("Level1");
	}

	public void Level3()
	{
		Debug.Log ("Load Level 3");
		PlayerPrefs.SetInt ("CurrentLevel", 3);
		Application.LoadLevel ("Level1");
	}

	public void Level4()
	{
		Debug.Log ("Load Level 4");
		PlayerPrefs.SetInt ("CurrentLevel", 4);
		Application.LoadLevel ("Level1");
	}

	public void Level5()
	{
		Debug.Log ("Load Level 5");
		PlayerPrefs.SetInt ("CurrentLevel", 5);
		Application.LoadLevel ("Level1");
	}

	public void Level6()
	{
		Debug.Log ("Load Level 6");
		PlayerPrefs.SetInt ("CurrentLevel", 6);
		Application.LoadLevel ("Level1");
	}

	public void Level7()
	{
		Debug.Log ("Load Level 7");
		PlayerPrefs.SetInt ("CurrentLevel", 7);
		Application.LoadLevel ("Level1");
	}

	public void Level8()
	{
		Debug.Log ("Load Level 8");
		PlayerPrefs.SetInt ("CurrentLevel", 8);
		Application.LoadLevel ("Level1");
	}

	public void Level9()
	{
		Debug.Log ("Load Level 9");
		PlayerPrefs.SetInt ("CurrentLevel", 9);
		Application.LoadLevel ("Level1");
	}

	public void Level10()
	{
		Debug.Log ("Load Level 10");
		PlayerPrefs.SetInt ("CurrentLevel", 10);
		Application.LoadLevel ("Level1");
	}

	public void Level11()
	{
		Debug.Log ("Load Level 11");
		PlayerPrefs.SetInt ("CurrentLevel", 11);
		Application.LoadLevel ("Level1");
	}

	public void Level12()
	{
		Debug.Log ("Load Level 12");
		PlayerPrefs.SetInt ("CurrentLevel", 12);
		Application.LoadLevel ("Level1");
	}

	public void Level13()
	{
		Debug.Log ("Load Level 13");
		PlayerPrefs.SetInt ("CurrentLevel", 13);
		Application.LoadLevel ("Level1");
	}

	public void Level14()
	{
		Debug.Log ("Load Level 14");
		PlayerPrefs.SetInt ("CurrentLevel", 14);
		Application.LoadLevel ("Level1");
	}

	public void Level15()
	{
		Debug.Log ("Load Level 15");
		PlayerPrefs.SetInt ("CurrentLevel", 15);
		Application.LoadLevel ("Level1");
	}

	public void Level16()
	{
		Debug.Log ("Load Level 16");
		PlayerPrefs.SetInt ("CurrentLevel", 16);
		Application.LoadLevel ("Level1");
	}

	public void Level17()
	{
		Debug.Log ("Load Level 17");
		PlayerPrefs.SetInt ("CurrentLevel", 17);
		Application.LoadLevel ("Level1");
	}

	public void Level18()
	{
		Debug.Log ("Load Level 18");
		PlayerPrefs.SetInt ("CurrentLevel", 18);
		Application.LoadLevel ("Level1");
	}

	public void Level19()
	{
		Debug.Log ("Load Level 19");
		PlayerPrefs.SetInt ("CurrentLevel", 19);
		Application.LoadLevel ("Level1");
	}

	public void Level20()
	{
		Debug.Log ("Load Level 20");
		PlayerPrefs.SetInt ("CurrentLevel", 20);
		Application.LoadLevel ("Level1");
	}

	public void LevelSelection_Back()
	{
		Debug.Log ("Load Velect Selection Screen");
		Application.LoadLevel("Vehicleselect");
	}
}

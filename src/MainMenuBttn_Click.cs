/*
 * Seeds default preferences the first time the menu runs, when "_isLoginOnce" is not "True". It
 * then applies the saved volume, shows the saved coin count as the score and matches the sound
 * button sprite to the listener's pause state. soundOnOff toggles and saves that state, and Escape
 * toggles the warning panel. play and Moregames do nothing while the panel is open.
 */
using UnityEngine;
using UnityEngine.UI;
public class MainMenuBttn_Click : MonoBehaviour {

    public const float DefaultVolumeLevel = 0.5f;
	public GameObject warning_panel;
	public static int TotalScore;
	public Sprite[] soundBttnTexture;
	public Image soudnBttn;
	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{
		string isLoginOnce = PlayerPrefs.GetString ("_isLoginOnce");
		if(isLoginOnce !="True")
		{
			PlayerPrefs.SetString("_isLoginOnce","True");
			PlayerPrefs.SetFloat("SFXVolumeLevel",1.0f);
			PlayerPrefs.SetFloat("VolumeLevel",DefaultVolumeLevel);
			PlayerPrefs.SetInt("Controller",0);	
			// Car 1 starts unlocked and selected.
			PlayerPrefs.SetInt("car1",1);
			PlayerPrefs.SetInt("car",1);
			PlayerPrefs.SetString("AD","True");
			PlayerPrefs.SetInt("soundOnOff",0);
		}
		if(isLoginOnce == "True")
		{
			print (" isLoginOnce " + isLoginOnce);
		}

		Debug.Log (PlayerPrefs.GetFloat ("VolumeLevel"));
		transform.GetComponent<AudioSource> ().volume = PlayerPrefs.GetFloat ("VolumeLevel");
		transform.GetComponent<AudioSource> ().enabled = true;

		TotalScore = PlayerPrefs.GetInt ("Coin");
		Text ScoreText = GameObject.Find ("ScoreText").GetComponent<Text> ();
		ScoreText.text = "Score : " + TotalScore;

		if(PlayerPrefs.GetInt("soundOnOff")==0 && AudioListener.pause)
		{
			AudioListener.pause = false;
		}
		if (AudioListener.pause) 
		{
			// Sprite 1 stands for paused sound and sprite 0 for sound on.
			soudnBttn.overrideSprite = soundBttnTexture [1];
		} 
		else 
		{
			soudnBttn.overrideSprite = soundBttnTexture [0];
		}
	}

    public void resetGame()
    {
        PlayerPrefs.DeleteAll();
        // With every pref deleted, "_isLoginOnce" is gone, so rerunning Start seeds the defaults
        // again.
        Start();
    }

    public void warning_cancel()
	{
		warning_panel.SetActive (false);
	}

	public void clickSound()
	{
	}

	public void Quit_app()
	{
		Application.Quit ();
	}
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(!warning_panel.activeSelf)
			{
				warning_panel.SetActive(true);
			}else{
				warning_panel.SetActive(false);
			}
		}
	}

	public void soundOnOff()
	{
		AudioListener.pause = !AudioListener.pause;
		if (AudioListener.pause) 
		{
			soudnBttn.overrideSprite = soundBttnTexture [1];
			// Saved as 1 when paused and 0 when playing; the car and level selection screens
			// unpause the listener when they read 0.
			PlayerPrefs.SetInt ("soundOnOff",1);
		} 
		else 
		{
			soudnBttn.overrideSprite = soundBttnTexture [0];
			PlayerPrefs.SetInt ("soundOnOff",0);
		}
	}

	public void play()
	{
		if(!warning_panel.activeSelf)
		{
			Application.LoadLevel("Vehicleselect");
    	}
	}

	public void Moregames()
	{
		if(!warning_panel.activeSelf)
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
	}
}

/*
 * sound_ unpauses audio when saved soundOnOff is 0; muteSound toggles this object's AudioSource
 * mute.
 */
using UnityEngine;

public class soundControll : MonoBehaviour {

	public void sound_ ()
	{
		if (PlayerPrefs.GetInt ("soundOnOff") == 0 && AudioListener.pause)
		{
			AudioListener.pause = false;
		}
	}

	public void muteSound ()
	{
		AudioSource audio = GetComponent<AudioSource> ();
		audio.mute = !audio.mute;
	}
}

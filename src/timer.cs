/*
 * While GamePlay.GameStart is set, counts timeLeft down once a second, relabels, and clears star
 * flags: from 90, stars[2] drops at 60 and stars[1] at 30. At zero it asks for the more-time
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class timer : MonoBehaviour {

	public static int currentLevel;
	public static float timeLeft;
	public int[] stars = new int[]{1,1,1};

	private float startTime;

	public IEnumerator updateTimeStat ()
	{
		if (startTime == 0) {
			startTime = timeLeft;
		}
		yield return new WaitForSeconds (1f);
		if (GamePlay.GameStart && timeLeft > 0) {
			timeLeft--;
			GetComponent<Text> ().text = "Time : " + (int)timeLeft;
			stars [1] = timeLeft > startTime / 3 ? 1 : 0;
			stars [2] = timeLeft > startTime * 2 / 3 ? 1 : 0;
			if (timeLeft <= 0) {
				((GamePlay)FindObjectOfType (typeof(GamePlay))).getMoreTimePanel ();
			}
		}
		StartCoroutine (updateTimeStat ());
	}
}

/*
 * Fills the end-of-level panel: UpdateScore sets the title and stone count and shows the panel;
 * UpdateFuelTime writes time and fuel truncated, so 12.9 gives 12.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelEndStat : MonoBehaviour {

	public Text title;
	public Text stonesText;
	public Text timeText;
	public Text fuelText;

	public void UpdateScore (int stars, int stones, bool complete, string text)
	{
		title.text = complete ? "LEVEL COMPLETE" : text;
		stonesText.text = "Stones : " + stones;
		gameObject.SetActive (true);
	}

	public void UpdateFuelTime (float time, float fuel)
	{
		timeText.text = "Time : " + (int)time;
		fuelText.text = "Fuel : " + (int)fuel;
	}
}

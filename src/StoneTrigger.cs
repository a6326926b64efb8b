/*
 * Counts Stone-tagged colliders inside this trigger, adding one on entry and subtracting one on
 * exit; _totalStone reports the count.
 */
using UnityEngine;

public class StoneTrigger : MonoBehaviour {

	private int stones;

	void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject.tag == "Stone") {
			stones++;
		}
	}

	void OnTriggerExit (Collider collider)
	{
		if (collider.gameObject.tag == "Stone") {
			stones--;
		}
	}

	public int _totalStone ()
	{
		return stones;
	}
}

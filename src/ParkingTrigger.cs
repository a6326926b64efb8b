/*
 * Completes the level when the car held in PlayerCar enters this trigger.
 */
using UnityEngine;

public class ParkingTrigger : MonoBehaviour {

	public static GameObject PlayerCar;

	void OnTriggerEnter (Collider collider)
	{
		if (collider.gameObject == PlayerCar) {
			((GamePlay)FindObjectOfType (typeof(GamePlay))).LeveComplete ();
		}
	}
}

/*
 * While something is inside the trigger, FixedUpdate shakes every child of vibrateObject. On exit,
 * addrigid waits 0.5 s and then works through four batches, 0.4 s apart. Each batch gives two
 * children a Rigidbody and unparents them so they fall. The addRigi flag makes this sequence run
 * at most once, even if the trigger is left again.
 */
using UnityEngine;
using System.Collections;

public class CrackRoad : MonoBehaviour {

	private Vector2 randomPostion;
	private bool vibration;

	public GameObject vibrateObject;
	private bool addRigi;

	void Start ()
	{
		vibration = false;	
		addRigi = false;	
	}

	void FixedUpdate()
	{
		if (vibration && vibrateObject.transform.childCount != 0)
		{
			for (int i = 0; i < vibrateObject.transform.childCount; i++) 
			{
				// The offset is added to the current position, so the children drift in a random
				// walk rather than shaking around a fixed point.
				randomPostion = Random.insideUnitCircle * 0.7f;
				vibrateObject.transform.GetChild(i).transform.localPosition= new Vector3(vibrateObject.transform.GetChild(i).transform.localPosition.x+randomPostion.x,
					vibrateObject.transform.GetChild(i).transform.localPosition.y+randomPostion.y,																
					vibrateObject.transform.GetChild(i).transform.localPosition.z);
			}
		}
	}

	void OnTriggerEnter (Collider collider) 
	{
		vibration = true;
	}

	void OnTriggerExit(Collider collider)
	{
		StartCoroutine (addrigid ());
	}

	IEnumerator addrigid()
	{
		// Later exits stop here, so the detach sequence starts only once.
		if(addRigi)
		{
			yield break;
		}
		Debug.Log("addrigid");
		if (!addRigi) 
		{
			addRigi = true;
			// Clearing vibration stops the shaking before any pieces are detached.
			vibration=false;
		}

		yield return new WaitForSeconds (0.5f);

		vibrateObject.transform.GetChild(0).gameObject.AddComponent<Rigidbody>();
		vibrateObject.transform.GetChild(1).gameObject.AddComponent<Rigidbody>();
		// Once child 0 is unparented, the former child 1 becomes child 0, so unparenting index 0
		// twice frees both pieces that just got a Rigidbody; each batch needs at least two
		// children left.
		vibrateObject.transform.GetChild(0).transform.parent=null;
		vibrateObject.transform.GetChild(0).transform.parent=null;
		yield return new WaitForSeconds (0.2f);
		yield return new WaitForSeconds (0.2f);

		vibrateObject.transform.GetChild(0).gameObject.AddComponent<Rigidbody>();
		vibrateObject.transform.GetChild(1).gameObject.AddComponent<Rigidbody>();
		vibrateObject.transform.GetChild(0).transform.parent=null;
		vibrateObject.transform.GetChild(0).transform.parent=null;

		yield return new WaitForSeconds (0.2f);
		yield return new WaitForSeconds (0.2f);

		vibrateObject.transform.GetChild(0).gameObject.AddComponent<Rigidbody>();
		vibrateObject.transform.GetChild(1).gameObject.AddComponent<Rigidbody>();
		vibrateObject.transform.GetChild(0).transform.parent=null;
		vibrateObject.transform.GetChild(0).transform.parent=null;

		yield return new WaitForSeconds (0.2f);
		yield return new WaitForSeconds (0.2f);

		vibrateObject.transform.GetChild(0).gameObject.AddComponent<Rigidbody>();
		vibrateObject.transform.GetChild(1).gameObject.AddComponent<Rigidbody>();
		vibrateObject.transform.GetChild(0).transform.parent=null;
		vibrateObject.transform.GetChild(0).transform.parent=null;

		yield return new WaitForSeconds (0.2f);

		Debug.Log ("addrigid");
	}
}

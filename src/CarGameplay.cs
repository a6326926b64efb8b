/*
 * Keeps a car on its lane and reacts to gates and obstacles. A coroutine that restarts itself
 * every 0.2 s locks the car's x position and y rotation to the values it first captured. Trigger
 * contacts set the "OpenGate" bool on gate Animators. While the shared GamePlay.GameStart flag is
 * set, hitting an object tagged "collision" spawns one particle effect, destroys it 2 s later and
 * vibrates the device.
 */
using UnityEngine;
using System.Collections;

public class CarGameplay : MonoBehaviour {

	public GameObject partical_prefab;
	/// <summary>
	/// Limits each collision event to a single spawned effect and is cleared again once that
	/// event's contacts have been handled.
	/// </summary>
	private bool ispartical;
	private GameObject particalobject;

	GamePlay gamePlay;

	private bool carActive;
	private bool carDown;

	private Vector3 lastPosition;
	private Vector3 lastRotation;
	/// <summary>
	/// Ensures the reference position and rotation are captured only once, on the first pass of
	/// fixDirectionAndPostion.
	/// </summary>
	private bool getLastPostion;



	// Use this for initialization
	void Start () {
		getLastPostion = false;
		gamePlay = (GamePlay) FindObjectOfType(typeof(GamePlay));
		ispartical = false;
		
		StartCoroutine(fixDirectionAndPostion());

   }
	
	
	
	
	// Update is called once per frame
	void Update () {

	}
	
	/// <summary>
	/// Each pass starts the next pass and then ends, so only one chain runs at a time. The first
	/// pass, 0.2 s after Start, records the pose that every later pass enforces.
	/// </summary>
	IEnumerator fixDirectionAndPostion(){
		yield return new WaitForSeconds(0.2f);
		if(!getLastPostion){
			getLastPostion = true;
			lastPosition = transform.position;
			lastRotation = transform.eulerAngles;			
		}

		// Only x position and y rotation are forced; the other axes are left to physics, so the
		// car can still move along its lane and tilt.
		transform.position = new Vector3(lastPosition.x, transform.position.y, transform.position.z);
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, lastRotation.y, transform.eulerAngles.z);
		StartCoroutine(fixDirectionAndPostion());
	}
	
	void OnTriggerEnter(Collider collider)
	{

			if (collider.gameObject.tag == "OpenGate") {
				// GetComponentInParent checks the trigger object itself first and then its
				// ancestors, so the Animator may sit on the gate root.
				collider.gameObject.GetComponentInParent<Animator> ().SetBool ("OpenGate", true);
				Debug.Log ("OpenGate");
			}

	}
	void OnTriggerExit(Collider collider)
	{
		
		if (collider.gameObject.tag == "OpenGate") {
			collider.gameObject.GetComponentInParent<Animator> ().SetBool ("OpenGate", false);
		}

		if (collider.gameObject.tag == "ParkingGate") {
			Debug.Log ("ParkingGate");

			// Expects the trigger's parent to have at least two children, each with an Animator.
			// Leaving the trigger opens both of them.
			collider.gameObject.transform.parent.transform.GetChild (0).GetComponent<Animator> ().SetBool ("OpenGate", true);
			collider.gameObject.transform.parent.transform.GetChild (1).GetComponent<Animator> ().SetBool ("OpenGate", true);
	
		}
	
	}
	
	void OnCollisionEnter(Collision collision)
	{
		
		if (GamePlay.GameStart && collision.gameObject.tag == "collision") {
			Debug.Log ("collision");
			foreach (ContactPoint contact in collision.contacts) {
				if (!ispartical) {
					particalobject = Instantiate (partical_prefab, contact.point, Quaternion.identity) as GameObject;
					// Called right after particalobject is assigned, so killNow captures this new
					// effect.
					killSelf (2);
					ispartical = true;


				}
			}
			Handheld.Vibrate ();
			
			ispartical = false;
		}
		
	}
	public void killSelf(float timeKill){
		
		StartCoroutine(killNow(timeKill));
		
	}
	
	
	
	public IEnumerator Enemy(){
		
		yield return new WaitForSeconds(1f);
		
		yield return new WaitForSeconds(0.5f);
		
	}
	
	
	
	
	/// <summary>
	/// After timeKill seconds, destroys the effect that was tracked when this routine started; the
	/// trailing wait has no further effect.
	/// </summary>
	public IEnumerator killNow(float timeKill){
		
		// Copied to a local so that a later collision that reassigns particalobject does not
		// change which effect this routine destroys.
		GameObject effect = particalobject;
		yield return new WaitForSeconds(timeKill);
		Destroy(effect);
		yield return new WaitForSeconds(0.5f);
		
	}
	
	
	
}

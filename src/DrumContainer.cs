/*
 * On the first trigger entry, every child of drumContainer gets a Rigidbody of mass 10 so the
 * drums fall; drumsDropped makes later entries do nothing.
 */
using UnityEngine;

public class DrumContainer : MonoBehaviour {
	private bool drumsDropped;
	public GameObject drumContainer;
	// Use this for initialization
	void Start () {
		drumsDropped = false;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collider)
	{
		Debug.Log (collider.gameObject.name);
		if (drumsDropped)
			return;
		drumsDropped = true;
		for (int i = 0; i < drumContainer.transform.childCount; i++) 
		{
			drumContainer.transform.GetChild (i).gameObject.AddComponent<Rigidbody> ();
			drumContainer.transform.GetChild (i).GetComponent<Rigidbody> ().mass = 10f;
		}
	}
}

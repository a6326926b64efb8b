/*
 * When readyForGateOpen is set and the left mouse button is pressed, a camera ray that hits an
 * object named "leaver" sets "openClose" on the animators of its parent's first two children. It
 * also enables liver's animator and hides the hit object's first child. openedStoneDoor latches so
 * this happens once.
 */
using UnityEngine;

public class Leaver : MonoBehaviour {
	public Camera camera;
	private bool openedStoneDoor;
	public bool readyForGateOpen;
	public GameObject liver;
	// Use this for initialization
	void Start () {
		openedStoneDoor = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetMouseButtonDown(0) && readyForGateOpen && !openedStoneDoor) 
		{	
			var ray = camera.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				Debug.Log (hit.collider.gameObject.name);
				if (hit.collider.gameObject.name == "leaver") {
					hit.collider.gameObject.transform.parent.GetChild (0).GetComponent<Animator> ().SetBool ("openClose", true);
					hit.collider.gameObject.transform.parent.GetChild (1).GetComponent<Animator> ().SetBool ("openClose", true);
					liver.GetComponent<Animator> ().enabled = true;
					openedStoneDoor = true;
					hit.collider.gameObject.transform.GetChild (0).gameObject.SetActive (false);
				}
			}
		}
	}
}

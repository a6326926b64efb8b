using UnityEngine;

public class AnimationSpeed : MonoBehaviour {

	// Use this for initialization
	void Start () {
	for (int i=0;i<this.transform.childCount;i++)
		{
			
			// Every direct child must carry an Animator, or GetComponent returns null and this
			// line throws.
			transform.GetChild(i).GetComponent<Animator>().speed = 1.6f;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

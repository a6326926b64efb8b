/*
 * Holds a static flag and a static number shared across scenes, with no behaviour.
 */
using UnityEngine;

public class RandomAd : MonoBehaviour {

	public static bool AdLoaded;
	public static int AdNumber;
}

/*
 * Holds per-level tables for 20 levels, indexed by level minus one. The fuel table has one row per
 * car, so only cars 1–2 are covered. levelPath gives the start and end marker child indices.
 * levelTrack picks the track prefab.
 */
using UnityEngine;

public class TrollyManagement : MonoBehaviour {

	[HideInInspector]
	public int[] stonePersentage;
	
	public Vector3[][] arrowDistance = new Vector3[][] {new Vector3[]{new Vector3(0f,1.7f,-0.6f)},new Vector3[]{new Vector3(0f,1.62f,-0.6f)}};
	
	public int[][] levelPath = new int[][] {new int[]{0,1},new int[]{0,1},new int[]{0,2},new int[]{0,2},new int[]{0,2},new int[]{0,2},new int[]{0,3},new int[]{0,3},
		new int[]{0,4},new int[]{0,4},new int[]{0,5},new int[]{0,5},new int[]{0,6},new int[]{0,6},new int[]{0,6},new int[]{0,6},
		new int[]{0,6},new int[]{0,7},new int[]{0,7},new int[]{0,7}};
	public int[] levelTrack = new int[]{0,1,2,3,4,5,6,7,8,9,10,11,12,13,14,15,16,17,18,19};
	
	public int[][] fuel = new int[][] {new int[]{75,85,95,80,90,105,140,160,175,165,155,165,230,240,225,210,220,310,300,340},new int[]{100,100,115,145,130,120,185,180,210,210,200,200,250,235,260,275,250,310,335,320}};
	// Use this for initialization
	void Start () {
	
		 // Assigned only here, so stonePersentage stays null until this Start runs.
		 stonePersentage = new int[]{30,30,40,40,45,45,50,50,55,55,60,60,65,65,70,70,75,75,80,80};
	}
	
	
}

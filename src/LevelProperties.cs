/*
 * Holds the settings for one level; the Enemies array is filled from the child objects when the
 * level loads.
 */
using UnityEngine;

public class LevelProperties : MonoBehaviour {

	public Transform SpawnPoint;
	public GameObject LastCam;
	public Enemy[] Enemies;
	public float waitTime = 2;
	public int levelTime = 30;

	public int levelReward = 100;

	void Awake () {
		// This replaces anything assigned to the array in the Inspector.
		Enemies = GetComponentsInChildren<Enemy> ();
	}

}

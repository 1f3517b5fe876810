/*
 * Every tenth physics step, counts the Enemy objects not marked dead. If four or fewer are alive,
 * it spawns a random enemy prefab at a random spawn point.
 */
using UnityEngine;

public class FreeMode : MonoBehaviour {

	public GameObject [] _Enemy;
	public GameObject [] _EnemySpawnPoints;
	int l;

	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
		l++;
		if(l == 10){
			int a = UpdateEnemies ();
			if (a <= 4) {
				SpawnEnemy ();
			}
			l = 0;
		}

	}

	int UpdateEnemies(){
		int a = 0;
		Enemy [] e = FindObjectsOfType<Enemy> ();

		foreach(Enemy en in e){
			if (en.isdead == false) {
				a += 1;
			}	
		}

		return a;

	}

	void SpawnEnemy(){
		int i = Random.Range (0,_EnemySpawnPoints.Length);
		int b = Random.Range (0,_Enemy.Length);
		Instantiate (_Enemy[b],_EnemySpawnPoints[i].transform.position,_EnemySpawnPoints[i].transform.rotation);
	}
}

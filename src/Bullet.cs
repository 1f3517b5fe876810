/*
 * On a trigger hit with an Enemy-tagged collider, spawns Explosion at that enemy's position and
 * rotation and destroys the enemy.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public GameObject Explosion;
	public GameObject _mainObj;

	void Start () {
	
	}
	
	void OnTriggerEnter (Collider coll) 
	{
		if (coll.gameObject.tag == "Enemy")
		{
			Instantiate (Explosion.gameObject, coll.transform.position, coll.transform.rotation);
			Destroy (coll.gameObject);
		}
	}
}

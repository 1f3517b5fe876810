/*
 * An enemy projectile that, on trigger contact, reveals its explosion and then destroys itself.
 */
using UnityEngine;
using Invector.CharacterController;

public class EnemyBullet : MonoBehaviour
{
	public GameObject Explosion;

	public float damage = 1;
	public float force = 10;

	private void OnTriggerEnter(Collider other)
	{
		GetComponent<Collider>().enabled = false;
		Explosion.SetActive(true);
		// Only a hit on an object with a vThirdPersonController detonates the explosion and
		// detaches it, which lets it outlive the Destroy below.
		if(other.GetComponent<vThirdPersonController>())
		{
			Debug.Log("Explode Now");
			if(Explosion.GetComponent<vExplosive>() != null ){
				Explosion.GetComponent<vExplosive>().ExplodeNow ();	
			}
			Explosion.transform.parent = null;

		}
		Destroy(gameObject);
	}
}

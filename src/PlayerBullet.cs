/*
 * Handles a projectile's hit on entering any trigger. An AI controller loses damage health points,
 * while a standalone character takes a fixed 10 damage. Any rigidbody gets an impulse along the
 * bullet's forward direction. After that, the explosion is detached and shown, and the bullet is
 * destroyed.
 */
using UnityEngine;
using Invector;
public class PlayerBullet : MonoBehaviour
{
	public GameObject Explosion;
	public float damage = 1f;
	public float force = 10;
	void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.GetComponent<v_AIController> ())
		{
			DoDamage (other.gameObject);

		}

		if (other.gameObject.GetComponent<vCharacterStandalone> ())
		{
			vDamage dmg = new vDamage (10);
			other.gameObject.GetComponent<vCharacterStandalone> ().TakeDamage (dmg, false);
		}
		if (other.gameObject.GetComponent<Rigidbody> ())
		{
			Vector3 currentForce = transform.forward * force;
			other.gameObject.GetComponent<Rigidbody> ().AddForce (currentForce, ForceMode.Impulse);
		}

		Explosion.SetActive (true);
		Explosion.transform.parent = null;
		Destroy (this.gameObject);

	}
	public void DoDamage (GameObject other)
	{
		// The health is lowered directly here, and the reaction animation plays only if the object
		// has an Animator.
		Debug.Log ("Applying Damage " + other.name);
		other.GetComponent<v_AIController> ().currentHealth -= damage;
		Animator anim = other.GetComponent<Animator> ();
		if (anim)
		{
			anim.SetInteger ("ReactionID", 1);
			anim.SetTrigger ("TriggerReaction");
		}
	}
}

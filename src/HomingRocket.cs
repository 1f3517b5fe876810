/*
 * Flies a rocket at its own forward speed and turns it each physics step toward a point one unit
 * above its target. It blows up when it gets within 0.1 units of that point, or when it hits a
 * trigger that isn't tagged Player and isn't on the Triggers layer.
 */
using UnityEngine;
public class HomingRocket : MonoBehaviour
{
	public Transform rocketTarget;
	Rigidbody rocketRigidBody;
	public float turn;
	public float rocketVelocity;
	public GameObject explosionObject;

	void Start ()
	{
		rocketRigidBody = GetComponent<Rigidbody> ();
	}

	void FixedUpdate ()
	{
		if (rocketTarget != null)
		{
			rocketRigidBody.velocity = transform.forward * rocketVelocity;
			Quaternion _lookRotation = Quaternion.LookRotation (rocketTarget.position + Vector3.up - transform.position);
			// The rotation changes by at most turn degrees per physics step, which limits how
			// sharply the rocket can turn.
			rocketRigidBody.MoveRotation (Quaternion.RotateTowards (transform.rotation, _lookRotation, turn));
			float distance = Vector3.Distance (transform.position, rocketTarget.position + Vector3.up);
			if (Mathf.Abs (distance) < 0.1f) { Explode (); }
		}
	}

	private void OnTriggerEnter (Collider other)
	{
		int trigger = LayerMask.NameToLayer ("Triggers");

		if ((other.gameObject.tag != "Player") && (other.gameObject.layer != trigger))
		{
			Explode ();
		}
	}
	void Explode ()
	{
		explosionObject.SetActive (true);
		// The explosion is detached first so that it stays in the scene after the rocket is
		// destroyed.
		explosionObject.transform.parent = null;

		explosionObject.GetComponent<vExplosive> ().ExplodeNow ();


		Destroy (gameObject);
	}

}

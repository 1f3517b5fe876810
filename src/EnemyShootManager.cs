/*
 * Tries to fire the enemy's gun on every physics step, starting six seconds after StartShooting.
 * It fires only while the Player-tagged object is closer than shootDistance and the enemy is alive
 * and grounded; EnemyGun's own cooldown limits the actual rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyShootManager : MonoBehaviour
{
	public GameObject guns;
	public GameObject RPGs;
	public bool ShootNow;
	public bool ShootRpg;
	public float shootDistance = 20f;
	Transform p;

	public void StartShooting()
	{
		if (!ShootNow)
		{
			StartCoroutine(ShootWithDelay());
		}
	}

	public void StopShooting()
	{
		ShootNow = false;
	}

	float DistanceToPlayer()
	{
		if (p == null && GameObject.FindGameObjectWithTag("Player") != null)
		{
			p = GameObject.FindGameObjectWithTag("Player").transform;
		}
		// With no Player-tagged object the distance stays 0, which passes the range check in
		// FixedUpdate.
		float distance = 0;
		if (p != null)
		{
			distance = Vector3.Distance(p.position, transform.position);
		}

		return distance;
	}

	void FixedUpdate()
	{
		if (ShootNow && DistanceToPlayer() < shootDistance)
		{
			ShootGun();
		}
	}

	IEnumerator ShootWithDelay()
	{
		yield return new WaitForSeconds(6);
		ShootNow = true;
		yield return null;
	}

	public void ShootGun()
	{
		if (gameObject.GetComponent<Invector.v_AIController>().currentHealth > 0 && GetComponent<Animator>().GetBool("IsGrounded"))
		{
			guns.GetComponent<EnemyGun>().ShootNow();
		}
	}

	public void ShootMissile()
	{
	}
}

/*
 * Fires one volley: a muzzle flash and a bullet from each shooting point, with at most one volley
 * per 1.5 seconds. Each bullet is pushed toward its matching direction reference a moment after it
 * spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyGun : MonoBehaviour
{
	public GameObject Bullet;
	public GameObject Muzzle;
	public Transform[] DirectionReference;
	public Transform[] ShootingPoint;
	bool shooting;

	// Use this for initialization
	void OnEnable()
	{
		shooting = false;
	}

	public void ShootNow()
	{
		if (!shooting)
		{
			StartCoroutine(Shoot());
		}
	}

	IEnumerator Shoot()
	{
		shooting = true;

		for (int i = 0; i < ShootingPoint.Length; i++)
		{
			Instantiate(Muzzle, ShootingPoint[i].position + ShootingPoint[i].forward / 2, ShootingPoint[i].transform.rotation);
			GameObject bullet;
			bullet = Instantiate(Bullet, ShootingPoint[i].position + ShootingPoint[i].transform.forward, ShootingPoint[i].rotation);

			// DirectionReference is read with the same index, so it needs at least as many entries
			// as ShootingPoint.
			Vector3 dir = DirectionReference[i].position - ShootingPoint[i].position;

			StartCoroutine(ShootBullet(bullet, dir));
		}

		yield return new WaitForSeconds(1.5f);
		shooting = false;
		yield return null;
	}

	IEnumerator ShootBullet(GameObject bullet, Vector3 dir)
	{
		yield return new WaitForSeconds(0.02f);

		int velocityChanged = 60;

		try
		{
			var rb = bullet.GetComponent<Rigidbody>();
			// VelocityChange ignores mass, so every bullet gains 60 units per second along dir
			// whatever its Rigidbody weighs.
			rb.AddForce(dir.normalized * velocityChanged, ForceMode.VelocityChange);
		}
		catch
		{
		}
	}
}

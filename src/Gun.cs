/*
 * Fires a bullet from each shooting point, at most once per 0.2 seconds, when Left Control is held
 * or ShootManager.ShootNow is raised. Each bullet waits 0.02 s with the muzzle objects shown and
 * then gets a velocity toward its direction reference.
 */
using UnityEngine;
using System.Collections;

public class Gun : MonoBehaviour {

	public GameObject Bullet;
	public Transform[] DirectionReference,ShootingPoint;
	bool shooting;
	public GameObject[] Muzzle;

	public GameObject[] _Guns;

	void OnEnable()
	{
		shooting = false;
		ShootManager.ShootNow = false;
	}
	void Update () 
	{
		if (Input.GetKey(KeyCode.LeftControl))
		{
			ShootManager.ShootNow = true;
		}
		if (ShootManager.ShootNow && !shooting)
		{
			ShootManager.ShootNow = false;
			StartCoroutine (Shoot ());
		}
	}
	IEnumerator Shoot()
	{
		shooting = true;
		// Index i is shared by ShootingPoint, DirectionReference and _Guns, so the other two
		// arrays need at least as many entries as ShootingPoint.
		for (int i = 0; i < ShootingPoint.Length; i++) 
		{
			GameObject BulletIns = Instantiate (Bullet, ShootingPoint [i].position + ShootingPoint[i].transform.forward, ShootingPoint [i].rotation);
			Vector3 dir = DirectionReference [i].position - ShootingPoint [i].position;
				StartCoroutine (ShootBullet (BulletIns, dir));

			_Guns [i].GetComponent<Animator> ().SetTrigger ("Shoot");
		}
		yield return new WaitForSeconds (0.2f);
		shooting = false;
		yield return null;
	}
	IEnumerator ShootBullet(GameObject bullet, Vector3 dir)
	{
		foreach (GameObject g in Muzzle) 
		{
			g.SetActive (true);
		}
		yield return new WaitForSeconds (0.02f);
		int velocityChanged = 100;
		try
		{
			Rigidbody ObjRigidBody = bullet.GetComponent<Rigidbody>();
			// VelocityChange adds 100 units per second along dir regardless of mass. If the bullet
			// has no Rigidbody or was destroyed during the wait, the exception is swallowed.
			ObjRigidBody.AddForce(dir.normalized * velocityChanged, ForceMode.VelocityChange);
		}
		catch
		{

		}

		yield return new WaitForSeconds (0.1f);
		foreach (GameObject g in Muzzle) 
		{
			g.SetActive (false);
		}
	}
}

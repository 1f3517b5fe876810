/*
 * Aims a two-part turret at target on every physics step, turning the horizontal part and tilting
 * the vertical part. It keeps one shooting coroutine running, which spawns a bullet from a random
 * shooting point with DirectionReference[0] as its target, then waits 0.1 to 0.4 seconds. The
 * raycast from the chosen point only draws a debug line and, on a miss, adds a tiny wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTurret : MonoBehaviour
{

	public GameObject target;
	public GameObject horizontalPart;
	public GameObject verticalPart;
	public GameObject Bullet;
	public Transform[] DirectionReference;
	public Transform[] ShootingPoint;
	bool shooting;

	// Use this for initialization
	void Start()
	{

	}

	void FixedUpdate()
	{
		if (target == null) return;
		Quaternion h_lookRotation = Quaternion.LookRotation(target.transform.position - horizontalPart.transform.position);
		Quaternion v_lookRotation = Quaternion.LookRotation(target.transform.position - verticalPart.transform.position);

		Vector3 h_euler_angle = h_lookRotation.eulerAngles;
		Vector3 v_euler_angle = v_lookRotation.eulerAngles;

		// Only the y angle of the look rotation is kept, so the horizontal part turns flat.
		horizontalPart.transform.localRotation = Quaternion.Euler(0, h_euler_angle.y, 0);
		// The vertical part takes only the x angle, with z held at 90 degrees.
		verticalPart.transform.localRotation = Quaternion.Euler(0, v_euler_angle.x, 90);

		if (!shooting && target != null)
		{
			StartCoroutine(Shoot());
		}
	}

	void OnEnable()
	{
		shooting = false;
	}

	IEnumerator Shoot()
	{
		shooting = true;

		// With integer arguments Random.Range excludes the maximum, so q runs from 0 to Length-1.
		int q = Random.Range(0, ShootingPoint.Length);

		Quaternion lookRotation = Quaternion.LookRotation(ShootingPoint[q].transform.position - DirectionReference[0].gameObject.transform.position);

		RaycastHit hit;
		if (Physics.Raycast(ShootingPoint[q].transform.position, lookRotation * Vector3.forward, out hit, 100, 1 << LayerMask.NameToLayer("Default")))
		{
			Debug.DrawRay(ShootingPoint[q].transform.position, DirectionReference[0].transform.TransformDirection(Vector3.forward) * hit.distance, Color.red);
		}
		else
		{
			Debug.DrawRay(ShootingPoint[q].transform.position, DirectionReference[0].transform.TransformDirection(Vector3.forward) * 100, Color.yellow);
			yield return new WaitForSeconds(0.001f);
		}

		GameObject bullet;
		bullet = Instantiate(Bullet, ShootingPoint[q].position, ShootingPoint[q].rotation);
		bullet.GetComponent<EffectSettings>().Target = DirectionReference[0].gameObject;

		float shootDelay = Random.Range(0.1f, 0.4f);
		yield return new WaitForSeconds(shootDelay);
		shooting = false;
		yield return null;
	}
}

/*
 * Fires one homing rocket per shooting point, with a one-second lockout, when Right Control is
 * pressed or ShootManager.ShootRpg is raised. Each rocket homes on the nearest living AI within
 * range, or on its direction reference if there is none. When that target has 60 health or less
 * and no cinematic is running, ShowHomingCam follows the rocket with a zooming virtual camera.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using Invector;
public class MissileGun : MonoBehaviour {

	public GameObject Rocket;
	public Transform[] DirectionReference,ShootingPoint;
	bool shooting;

	public GameObject cam, vcam, replayScreen;

	Transform t;
	/// <summary>
	/// Maximum distance, in world units from this object, at which UpdateTarget accepts an AI.
	/// </summary>
	private float range = 150f;

	void OnEnable()
	{
		shooting = false;
		ShootManager.ShootRpg = false;
		if (replayScreen == null) {
			replayScreen = GameObject.Find ("replayScreen");
		}
		if (replayScreen) {
			replayScreen.SetActive (false);
		}
	}
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.RightControl))
		{
			ShootManager.ShootRpg = true;
		}
		if (ShootManager.ShootRpg && !shooting)
		{
			ShootManager.ShootRpg = false;
			StartCoroutine (Shoot ());
		}
	}
	IEnumerator Shoot()
	{
		shooting = true;
		Debug.Log ("Shooting");
		for (int i = 0; i < ShootingPoint.Length; i++) 
		{
			GameObject RocketIns = Instantiate (Rocket, ShootingPoint [i].position, ShootingPoint [i].rotation);
			t = UpdateTarget ();
			HomingRocket rocketProps = RocketIns.GetComponent<HomingRocket> ();
			if (t != null) {
				rocketProps.rocketTarget = t;
				// Checking cam.activeSelf stops a second rocket from restarting the cinematic
				// while one is already showing.
				if (!cam.activeSelf && t.GetComponent<v_AIController> () != null) {
					if (t.GetComponent<v_AIController> ().currentHealth <= 60) {
						StartCoroutine (ShowHomingCam (RocketIns.transform));
					}
				}
			} else
				rocketProps.rocketTarget = DirectionReference [i];
			
		}


		yield return new WaitForSeconds (1);
		shooting = false;
		yield return null;
	}

	/// <summary>
	/// Shows the cinematic camera following the given target while zooming in.
	/// </summary>
	/// <returns>The homing cam.</returns>
	/// <param name="L_target"> Target transform</param>
	IEnumerator ShowHomingCam(Transform L_target)
	{
		if (replayScreen) {
			replayScreen.SetActive (true);
		}
		cam.SetActive (true);
		vcam.SetActive (true);


		CinemachineVirtualCamera camProps=vcam.GetComponent<CinemachineVirtualCamera> ();
		camProps.LookAt = L_target;
		camProps.Follow = L_target;


		camProps.m_Lens.FieldOfView = 40;
		// The field of view drops by 0.1 each physics step from 40 until it falls below 20. That
		// is about 200 steps, or roughly 4 s at a 0.02 s fixed step.
		while (camProps.m_Lens.FieldOfView >= 20) 
		{
			yield return new WaitForFixedUpdate ();
			camProps.m_Lens.FieldOfView -= 0.1f;
		}

		cam.SetActive (false);
		vcam.SetActive (false);
		if (replayScreen) {
			replayScreen.SetActive (false);
		}
	}

	/// <summary>
	/// Returns the AI with health above 0 that is nearest this object. It returns null when there
	/// is none or when that nearest one is farther than range. For example, an AI at 120 units with
	/// health 10 is returned over one at 90 units with health 0.
	/// </summary>
	Transform UpdateTarget()
	{
		Transform ret = null;

		v_AIController[] ai = FindObjectsOfType<v_AIController> ();
		var h = new List<v_AIController> ();

		foreach (var item in ai) {
			if (item.currentHealth > 0) {
				h.Add (item);
			}
		}

		float distance = Mathf.Infinity;

		v_AIController close = null;
			
		foreach(var item in h)
		{
			float distanceCalculated = Vector3.Distance (transform.position, item.transform.position);
			if (distanceCalculated < distance) {
				//calculating the nearest target
				distance = distanceCalculated;
				close = item;
			}
		}
		if (close != null && distance <= range) {
			ret = close.transform;
		}
		return ret;
	}
}

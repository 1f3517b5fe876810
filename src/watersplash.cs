/*
 * Two seconds after start, turns off the legacy particle renderer and ellipsoid emitter, which
 * ends the splash effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class watersplash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(stopAnimation());
	}
	IEnumerator stopAnimation(){
		yield return new WaitForSeconds (2);
		GetComponent<ParticleRenderer> ().enabled = false;
		GetComponent<EllipsoidParticleEmitter> ().enabled = false;
	}
}

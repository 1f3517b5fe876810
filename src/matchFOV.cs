/*
 * Copies the field of view from cam to this object's camera every physics step.
 */
using UnityEngine;

public class matchFOV : MonoBehaviour {

	public Camera cam;

	void FixedUpdate () {
		GetComponent<Camera>().fieldOfView = cam.fieldOfView;
	}
}

/*
 * Component with an empty per-frame Update, so attaching it changes nothing.
 */
using UnityEngine;

public class whitemajic : MonoBehaviour {

	void Update () {
	}
}

/*
 * Shows an enemy's target image only in physics steps where showcrossair was set beforehand; on
 * death it counts a kill and removes its minimap item.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {
	public bool isdead = false;

	public GameObject TargetImage;
	public bool showcrossair;
	[HideInInspector]public bool intornado = false;
	int x;

	public void FixedUpdate(){
		if (isdead == false && TargetImage!=null) {
			if (!this.TargetImage.activeSelf) {
				x = 0;
			}
			if (showcrossair == true) {
				this.TargetImage.SetActive (true);
			} else {
				this.TargetImage.SetActive (false);
			}
		}

		if (x == 50) {
			showcrossair = false;
			x = 0;
		}
		x++;


		// The flag is cleared at the end of every step, so it must be raised again before each
		// step to keep the image on.
		showcrossair = false;
	}

	public void OnDead()
	{
		isdead = true;

		PlayerManager.kills++;
		GetComponent<bl_MiniMapItem>().HideCircleArea();
		GetComponent<bl_MiniMapItem>().DestroyItem(true);
	}
}

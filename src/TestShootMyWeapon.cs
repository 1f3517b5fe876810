using UnityEngine;
using Invector;

public class TestShootMyWeapon : MonoBehaviour {

    vShooterWeapon Weapon;
    public Transform _aimobj;
	// Use this for initialization
	void Start () {

        // Needs a vShooterWeapon on the same object.
        Weapon = GetComponent<vShooterWeapon>();
		
	}
	
	void Update () {
		
        // Key-down holds for one frame, which a fixed step can miss; at timeScale 0 it stays off,
        // as in FixedUpdate.
        if(Time.timeScale > 0 && Input.GetKeyDown(KeyCode.Space))
        {
            // Pressing Space plays the weapon's shot effect toward _aimobj.
            Weapon.ShootEffect(_aimobj.position, this.transform);
        }
	}
}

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
	
	void FixedUpdate () {
		
        if(Input.GetKeyDown(KeyCode.Space))
        {
            // Pressing Space plays the weapon's shot effect toward _aimobj.
            Weapon.ShootEffect(_aimobj.position, this.transform);
        }
	}
}

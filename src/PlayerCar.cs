/*
 * Sets off SuperExplosion when the car hits an object tagged Enemy faster than 2 units per second.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour {
	public GameObject SuperExplosion;
	// Use this for initialization
	void Start () {
		
	}
	
	void OnCollisionEnter(Collision collision){
		if (collision.gameObject.tag == "Enemy") {
				if(GetComponent<Rigidbody>().velocity.magnitude > 2){
				DoSuperMove();
			}
		}
	}

	public void DoSuperMove(){
		Debug.Log("Fk");
		// The explosion spawns one unit along world forward, not the car's own forward.
		GameObject exp = Instantiate(SuperExplosion, transform.position+Vector3.forward, Quaternion.identity);
		exp.transform.parent = null;
		exp.GetComponent<vExplosive>().ExplodeNow();
	}
}

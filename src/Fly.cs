/*
 * Switches the character between ground control and force-driven flight. FixedUpdate arms canfly
 * after a jump and clears it on the ground. TakeOff swaps in the flight animator and disables the
 * controller, melee, head-tracking and input components, and Land restores them all. While flying,
 * OnFly reads the fly axes, supports the body against its weight and adds climb or dive force.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Invector.CharacterController;

public class Fly : MonoBehaviour {
	/// <summary>
	/// Static, so every Fly instance shares it; Start resets it.
	/// </summary>
	public static bool canfly=false;
	private Rigidbody _rb;
	private Animator _anim;

	private vThirdPersonController _vTPC;

	public float _moveSpeed = 20.0f;
	public float _rotSpeed = 10.0f;
	public float maxHeight;
	public float vSpeed=10;
	public RuntimeAnimatorController flyControl;
	public RuntimeAnimatorController vControl;

	public static bool isflying=false;
	public bool moveup = false;
	public bool movedown=false;
	public GameObject [] FlyParticles;

	void Start()
	{
		_rb = GetComponent<Rigidbody> ();
		_vTPC = GetComponent<vThirdPersonController>();
		_anim = GetComponent<Animator> ();
		canfly = false;
		isflying = false;
	}
	void FixedUpdate(){
		if (!isflying && _vTPC.isJumping) {
			canfly = true;
		}
		if (_vTPC.isGrounded) {
			canfly = false;
		}
		if (isflying == true) {
			OnFly ();
		}
	}

    

    public void TakeOff()
    {
        _rb.velocity = Vector3.zero;
        _vTPC.enabled = false;
        canfly = false;
		isflying = true;

		_anim.runtimeAnimatorController = flyControl;
		GetComponent<vMeleeManager> ().enabled = false;
		GetComponent<vHeadTrack>().enabled = false;
		GetComponent<vShooterMeleeInput>().enabled = false;

		Debug.Log ("StartTofly");
		foreach (GameObject p in FlyParticles) {
			p.SetActive (true);

		}
    }

	private void OnFly()
	{
		// FlyVertical drives forward speed, FlyHorizontal drives turning.
		float moveVertical = CrossPlatformInputManager.GetAxis ("FlyVertical");
		float moveHorizontal = CrossPlatformInputManager.GetAxis ("FlyHorizontal");

		float z = moveVertical * _moveSpeed;
		float rot = moveHorizontal * _rotSpeed;
		rot *= Time.deltaTime;

		// The 9.81 * mass term equals the body's weight, and moveup or movedown adds or subtracts
		// mass * vSpeed. Example: mass 2 and vSpeed 10 give 19.62 to hover and 39.62 to climb.
		Vector3 vertiVec = transform.up * 9.81f * _rb.mass + (transform.up*(moveup?_rb.mass*vSpeed:0)) + (-transform.up * (movedown ?_rb.mass*vSpeed : 0));

		if (transform.position.y >= maxHeight) {
			vertiVec = Vector3.zero;
		}
		Vector3 forceVec = Vector3.ClampMagnitude (transform.forward * z, _moveSpeed) + Vector3.ClampMagnitude (vertiVec , 8000);
		_rb.AddForce(forceVec);

		// Speed is capped at the magnitude of this step's force vector.
		_rb.velocity = Vector3.ClampMagnitude (_rb.velocity, forceVec.magnitude);
		transform.Rotate (0.0f, rot, 0.0f);

		// Forward input below 5 stops the body outright: with z = axis * 20, any axis value under
		// 0.25 does this.
		if(z < 5)
		{
			_rb.velocity = Vector3.zero;
		}
	}
	public void Land()
    {
        _rb.velocity = Vector3.zero;
        isflying = false;
		_vTPC.enabled = true;
		_anim.runtimeAnimatorController = vControl;
		GetComponent<vMeleeManager> ().enabled = true;
		GetComponent<vHeadTrack>().enabled = true;
		GetComponent<vShooterMeleeInput>().enabled = true;
		foreach (GameObject p in FlyParticles) {
			p.SetActive (false);
		}


    }
}

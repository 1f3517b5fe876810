// Stand-in for the Invector third-person templates, not their code: the members the game's
// scripts call, doing plain work over the engine stand-in (ground is y = 0).
using System.Collections.Generic;
using UnityEngine;

namespace Invector
{
    public class v_AIController : MonoBehaviour
    {
        public float currentHealth = 100;
        bool dead;

        // Sends OnDead once, standing in for the death event a scene wires to Enemy.OnDead.
        void FixedUpdate()
        {
            GetComponent<Animator>()?.SetBool("IsGrounded", transform.position.y <= 0.05f);
            if (currentHealth <= 0 && !dead)
            {
                dead = true;
                SendMessage("OnDead");
            }
        }
    }

    public class vShooterWeapon : MonoBehaviour
    {
        /// <summary>
        /// This stub only logs, whereas Invector's weapon fires its projectiles and plays its shot
        /// effects.
        /// </summary>
        public void ShootEffect(Vector3 aimPosition, Transform sender) => Debug.Log(name + " shot from " + sender.position + " toward " + aimPosition);
    }
}

namespace Invector.CharacterController
{
    public class vThirdPersonController : MonoBehaviour
    {
        public bool isGrounded = true, isJumping;
        public float jumpHeight = 4;

        void FixedUpdate()
        {
            isGrounded = transform.position.y <= 0.05f && GetComponent<Rigidbody>().velocity.y <= 0;
            if (isGrounded) isJumping = false;
        }

        /// <summary>Stand-in only: a jump, as the jump input starts it.</summary>
        public void Jump()
        {
            GetComponent<Rigidbody>().velocity += Vector3.up * jumpHeight;
            isJumping = true;
            isGrounded = false;
        }
    }

    public class vMeleeManager : MonoBehaviour { }
    public class vHeadTrack : MonoBehaviour { }
    public class vShooterMeleeInput : MonoBehaviour { }
}

public class vDamage
{
    public int damage;
    public vDamage(int value) => damage = value;
}

public class vCharacterStandalone : MonoBehaviour
{
    public float currentHealth = 100;
    public void TakeDamage(vDamage damage, bool hitReaction = true) => currentHealth -= damage.damage;
}

public class vExplosive : MonoBehaviour
{
    public float radius = 5;
    public int damage = 50;

    public void ExplodeNow()
    {
        Debug.Log(name + " explodes");
        foreach (var ai in FindObjectsOfType<Invector.v_AIController>())
            if (Vector3.Distance(ai.transform.position, transform.position) <= radius) ai.currentHealth -= damage;
        foreach (var c in FindObjectsOfType<vCharacterStandalone>())
            if (Vector3.Distance(c.transform.position, transform.position) <= radius) c.TakeDamage(new vDamage(damage));
    }
}

public class vThirdPersonCamera : MonoBehaviour { }

public class vThirdPersonCameraListData
{
    public List<vThirdPersonCameraState> tpCameraStates = new List<vThirdPersonCameraState>();
}

public class vThirdPersonCameraState
{
    public float xMinLimit, xMaxLimit, yMinLimit, yMaxLimit;
}

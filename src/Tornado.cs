/*
 * Drives a spinning tornado forward each physics step and carries off rigidbodies it touches. A
 * trigger hit on an Enemy or a vCharacterStandalone starts a coroutine. The coroutine disables the
 * victim's control and collider, parents it to the spinning transform and lifts it over about a
 * hundred fixed steps. It then unparents the victim and throws it with a random impulse. A
 * released enemy gets zero health after 1.5 seconds, and then parentG is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tornado : MonoBehaviour
{
    public RuntimeAnimatorController fallinganim;
    public RuntimeAnimatorController enemyanim;
    public GameObject parentG;
    /// <summary>
    /// True from an enemy's capture until it is thrown and its AI is re-enabled; DestroyAfterWait
    /// polls it.
    /// </summary>
    private bool hasEnemy=false;

    public float speed = 1;

    private string lastpickedName = string.Empty;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {

        transform.Rotate(0, 5, 0);

        Vector3 v = Vector3.forward * speed;

        // Translate moves parentG in its own local space, so forward follows parentG's facing;
        // speed drops from 1 to 0.2 or 0.1 once something is caught.
        parentG.transform.Translate(v);
    }

    void OnTriggerEnter(Collider col)
    {
       

        if (col.gameObject.GetComponent<Rigidbody>() && col.gameObject.GetComponent<Enemy>())
        {

            // An enemy already being carried has intornado set, so repeat trigger events for it
            // are ignored.
            if (col.gameObject.GetComponent<Enemy>().intornado)
            {
                return;
            }

           

            StartCoroutine(spinAndThrowEnemy(col.gameObject));

        }
        // Not an else branch: an object with both Enemy and vCharacterStandalone would start both
        // coroutines.
        if (col.gameObject.GetComponent<Rigidbody>() && col.gameObject.GetComponent<vCharacterStandalone>())
        {

        
            StartCoroutine(spinAndThrowCar(col.gameObject));

        }


    }

  

    IEnumerator spinAndThrowCar(GameObject car)
    {
        car.gameObject.GetComponent<vCharacterStandalone>().enabled = false;

        speed = 0.2f;
        
        car.gameObject.GetComponent<Rigidbody>().useGravity = false;
        car.gameObject.transform.parent = transform;

        car.gameObject.GetComponent<Collider>().enabled = false;



        // Random.Range with int arguments excludes the upper bound, so h is 0 to 9, x is 0 to 4
        // and z is 1 to 4.
        int h = Random.Range(0, 10);

        car.transform.localPosition = new Vector3(Random.Range(0, 5), -10, Random.Range(1, 5));
        Vector3 p0 = new Vector3(Random.Range(0, 5), -10, Random.Range(1, 5));

        Vector3 p2 = new Vector3(Random.Range(0, 5), h, Random.Range(1, 5));

        float t = 0;

        while (t < 1)
        {

            yield return new WaitForFixedUpdate();

            car.transform.localPosition = Vector3.Lerp(p0, p2, t);

            // t rises by 0.01 per fixed step, so the lift takes about 100 steps, or 2 seconds at
            // Unity's default 0.02 s fixed timestep.
            t = t + .01f;



        }


        // The loop's last Lerp uses a t just below 1, so the position is snapped to p2 here.
        car.transform.localPosition = p2;

        car.transform.parent = null;

        car.GetComponent<Rigidbody>().useGravity = true;

        car.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10)), ForceMode.Impulse);

        yield return new WaitForSeconds(0.2f);

        car.gameObject.GetComponent<Rigidbody>().isKinematic = false;

        car.GetComponent<vCharacterStandalone>().enabled = true;
        
        car.gameObject.GetComponent<Collider>().enabled = true;

         car.GetComponent<vCharacterStandalone>().TakeDamage(new vDamage(100));
        while (car.GetComponent<vCharacterStandalone>().currentHealth > 0f)
        {
            yield return null;
        }
       

    }

    IEnumerator spinAndThrowEnemy(GameObject enemy)
    {
        // Disabling this object's collider stops its further trigger events, so no new victims are
        // caught after the first enemy.
        GetComponent<Collider>().enabled = false;
        hasEnemy = true;

        speed = 0.1f;

        enemy.gameObject.GetComponent<Animator>().runtimeAnimatorController = fallinganim;
        enemy.gameObject.GetComponent<Invector.v_AIController>().enabled = false;
        enemy.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;
        enemy.gameObject.GetComponent<Rigidbody>().useGravity = false;
        enemy.gameObject.transform.parent = transform;

        enemy.gameObject.GetComponent<Collider>().enabled = false;

        enemy.gameObject.GetComponent<Enemy>().intornado = true;

        int h = Random.Range(0, 10);

        // The local position is read after parenting, so x and z are the enemy's offset from the
        // tornado at capture.
        Vector3 p0 = new Vector3(enemy.transform.localPosition.x, -10, enemy.transform.localPosition.z);
        Vector3 p2 = new Vector3(Random.Range(0, 5), h, Random.Range(1, 5));
        float t = 0;

        while (t < 1)
        {

            yield return new WaitForFixedUpdate();

            enemy.transform.localPosition = Vector3.Lerp(p0, p2, t);

            t = t + .01f;



        }

        enemy.transform.parent = null;
        enemy.GetComponent<Rigidbody>().useGravity = true;

        enemy.GetComponent<Rigidbody>().AddForce(new Vector3(Random.Range(-4, 4), Random.Range(-3, 3), Random.Range(-4, 4)), ForceMode.Impulse);

        yield return new WaitForSeconds(0.2f);

        enemy.GetComponent<Collider>().enabled = true;
        enemy.GetComponent<Invector.v_AIController>().enabled = true;
        enemy.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = true;

        // Clearing this before the 1.5 s wait lets DestroyAfterWait finish on its first check.
        hasEnemy = false;

        yield return new WaitForSeconds(1.5f);

        DoDamage(enemy);

        enemy.GetComponent<Animator>().runtimeAnimatorController = enemyanim;

        enemy.GetComponent<Enemy>().intornado = false;

        StartCoroutine(DestroyAfterWait());


    }

    public void DoDamage(GameObject other)
    {
        Debug.Log("Applying Damage " + other.name);
        other.GetComponent<Invector.v_AIController>().currentHealth = 0;
    }

    IEnumerator DestroyAfterWait()
    {

        while (hasEnemy)
        {
            yield return new WaitForSeconds(.5f);
        }

        // Stops every coroutine on this component, including one still carrying a car, before
        // parentG is destroyed.
        StopAllCoroutines();

        Destroy(parentG.gameObject);
    }
}

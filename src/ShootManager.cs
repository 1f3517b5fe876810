/*
 * Player combat controller that shows the selected gun, runs a draining shield while LB is held
 * and cycles the missile button's cooldown bar. It also flags enemies ahead for a crosshair. Its
 * static ShootNow, ShootRpg and selectedgun are shared with Gun and MissileGun, which clear the
 * fire flags when they start a volley. With isCar set, the shield is never set up or used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Invector;
using Cinemachine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class ShootManager : MonoBehaviour {

	public GameObject[] guns;
    public GameObject[] RPGs;
	public static bool ShootNow = false, ShootRpg=false;
    /// <summary>
    /// Index into guns. Any change makes the next FixedUpdate call changeGun, so it must stay
    /// within the bounds of guns.
    /// </summary>
    public static int selectedgun = 0;

    public GameObject Shield;

    private Image ShieldFillBar;
    private GameObject ShieldBtn;

    [HideInInspector]
	public Image MissileFillBar;

	public GameObject MissileBtn;
    private float shieldMaxValue = 5.0F;
    private int currentgun=0;
    private bool usingShield=false;
    /// <summary>
    /// Shield charge is measured in seconds. It drains at 1 per second while held and refills at
    /// 0.5 per second, so an empty 5 s shield takes 10 s to refill.
    /// </summary>
    private float shieldValue=0, RefillSpeed=.5f;
    private bool ShieldOverHeated=false;
    private Text ShieldText;

    public GameObject SuperExplosion;

    public bool isCar;

    [HideInInspector]
	public bool isFiringMissile = false;

    public LayerMask layermask;
    public GameObject pointToRaycast;
    public GameObject tornadoSpawn;
    
    public float MissileWait = 2;
    private bool canFireMissile = true;

    void OnEnable()
	{
		isFiringMissile = false;
		if (MissileBtn) {
			MissileBtn.GetComponent<Button> ().interactable = true;
			MissileFillBar.fillAmount = 1;
		}
    }
    /// <summary>
    /// UI objects are found by name, so the fill bars must exist in the scene or Start throws. A
    /// MissileBtn set in the Inspector is replaced.
    /// </summary>
    public void Start () {
        if (!isCar) {
            shieldValue = shieldMaxValue;
            ShieldBtn = GameObject.Find("ShieldBtn");
            ShieldFillBar = GameObject.Find("ShieldFillBar").GetComponent<Image>();
        }

        MissileBtn = GameObject.Find("MissileBtn");
		MissileFillBar = GameObject.Find ("MissileFillBar").GetComponent <Image> ();

		isFiringMissile = false;
		if (MissileBtn) {
			MissileBtn.GetComponent<Button> ().interactable = true;
			MissileFillBar.fillAmount = 1;
		}

        changeGun();
    }

    public void FixedUpdate()
    {
        if (currentgun != selectedgun) {

            changeGun();

        }

        if (!isCar) {
            // Holding LB starts UseShield once; releasing LB sets usingShield false, which ends
            // that coroutine's loop.
            if (CrossPlatformInputManager.GetButton("LB")) {

                if (!usingShield)
                {
                    StartCoroutine(UseShield());
                }

            }
            else
            {
                usingShield = false;
            }
        }
        FindEnemyTarget();

       


    }
    public void Power(int p) {
        
        GetComponent<Animator>().SetInteger ("PowerMode", p);

    }


    /// <summary>
    /// Casts 50 units from pointToRaycast along this object's forward, filtered by layermask. A hit
    /// with an Enemy component gets showcrossair set, and nothing here clears it.
    /// </summary>
    void FindEnemyTarget()
    {
        Debug.DrawRay(pointToRaycast.transform.position, transform.forward * 100, Color.black);

        RaycastHit hit;
        if (Physics.Raycast(pointToRaycast.transform.position, transform.forward, out hit, 50.0f, layermask))
        {
            Enemy en = hit.transform.gameObject.GetComponent<Enemy>();

            
            if (en != null)
            {
                en.showcrossair = true;
            }

        }

    }
    /// <summary>
    /// The bar drains from 1 to 0 at 2 per second (0.5 s), the button is disabled for 0.5 s, and
    /// the bar then refills over MissileWait - 0.5 s. With MissileWait 2 that totals 2.5 s. A
    /// MissileWait of 0.5 or less skips the refill.
    /// </summary>
    IEnumerator ReloadMissile()
    {

        isFiringMissile = true;

        float T = 1;

        while (T > 0)
        {

            T -= 2* Time.fixedDeltaTime;
            MissileFillBar.fillAmount = Mathf.Clamp(T, 0, 1);
            yield return new WaitForFixedUpdate();
        }

        MissileBtn.GetComponent<Button>().interactable = false;
        yield return new WaitForSeconds(0.5f);
        T = 0;
        while (T < MissileWait - 0.5f)
        {

            T += Time.fixedDeltaTime;
            float percentage = T / (MissileWait - 0.5f);
            MissileFillBar.fillAmount = Mathf.Clamp(percentage, 0, 1);
            yield return new WaitForFixedUpdate();
        }

        
        isFiringMissile = false;

        MissileBtn.GetComponent<Button>().interactable = true;
    }
    /// <summary>
    /// Drains the charge each physics step. At zero it marks the shield overheated, starts
    /// RefillShield and forces LB up. Releasing early keeps the partial charge, because a refill
    /// only follows overheating.
    /// </summary>
    IEnumerator UseShield()
    {
        usingShield = true;
        Shield.SetActive(true);
        while (usingShield && !ShieldOverHeated)
        {
            if (shieldValue <= 0)
            {
                ShieldOverHeated = true;
                StartCoroutine(RefillShield());
                Shield.SetActive(false);
                CrossPlatformInputManager.SetButtonUp("LB");

            }
            else
            {
                yield return new WaitForFixedUpdate();

                shieldValue -= Time.fixedDeltaTime;
                float percentage = shieldValue / shieldMaxValue;
                ShieldFillBar.fillAmount = percentage;

            }
     

        }


        Shield.SetActive(false);
        yield return null;
    }
    IEnumerator RefillShield()
    {
        usingShield = false;
        ShieldBtn.GetComponent<Button>().interactable = false;
        while (ShieldOverHeated && shieldValue < shieldMaxValue)
        {
            shieldValue += Time.fixedDeltaTime * RefillSpeed;
            float percentage = shieldValue / shieldMaxValue;
            ShieldFillBar.fillAmount = percentage;
            yield return new WaitForFixedUpdate();
        }
        ShieldBtn.GetComponent<Button>().interactable = true;
        ShieldOverHeated = false;

    }
    public void DoSuperMove()
    {
        
        GameObject tornado= Instantiate(SuperExplosion,tornadoSpawn.transform.position+transform.forward*5, tornadoSpawn.transform.rotation);
        tornado.transform.parent = null;

    }

	public void ShootGun()
	{
		ShootNow = true;
	}

	public void ShootMissile()
	{
		Debug.Log ("Hekko");
		// Ignored while a reload runs, so each missile shot waits out the full ReloadMissile
		// cycle.
		if (!isFiringMissile) {
			StartCoroutine (ReloadMissile ());
			ShootRpg = true;
		}

	}

	/// <summary>
	/// Deactivates every gun and then activates guns[selectedgun]; an out-of-range index throws
	/// after all the guns are hidden.
	/// </summary>
	public void changeGun()
	{
		currentgun = selectedgun;

		foreach (GameObject g in guns) 
		{
			g.SetActive (false);
		}

		guns [selectedgun].SetActive (true);
	}

}

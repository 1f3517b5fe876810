/*
 * Snaps the car's yaw to 90 degrees while C is held or after OnRightPress is called, and back to 0
 * on release. While not turning, Update rewrites yaw to 0 every frame, overriding any other
 * rotation about Y while keeping X and Z.
 */
using UnityEngine;
using UnityEngine.UI;

public class RCCcontrollerScript : MonoBehaviour
{
    bool RightTurn;
    Rigidbody rb;
    bool buttonDown, buttonUp;
    RCC_CarControllerV3 rcc;

    private void Awake()
    {
        buttonDown = true;
        buttonUp = true;
        RightTurn = false;
        rcc = GetComponent<RCC_CarControllerV3>();
    }

    void Update()
    {
        // Both gate flags are set true in Awake and are not changed in this class, so these key
        // checks run every frame.
        if (buttonDown && Input.GetKeyDown(KeyCode.C))
        {
            OnRightPress();
        }
        if (buttonUp && Input.GetKeyUp(KeyCode.C))
        {
            OnRightPressUP();
        }

        if (!RightTurn)
        {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z);
        }
        else
        {
            
        }
    }
    public void OnRightPress()
    {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, 90, transform.eulerAngles.z);
        
        RightTurn = true;
    }
    public void OnRightPressUP()
    {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, 0, transform.eulerAngles.z);
        RightTurn = false;
    }
}

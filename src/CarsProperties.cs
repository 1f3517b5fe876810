using UnityEngine;

/// <summary>
/// One car of the shop. It is unlocked once PlayerPrefs "u"+CarNum is 1, the flag that
/// SelectionManager saves for the car at that index.
/// </summary>
public class CarsProperties : MonoBehaviour
{
    public string CarName;
    public int Price;
    public int CarNum;
    public bool Locked=true;

    public void chkcars()
    {
        Locked=PlayerPrefs.GetInt("u"+CarNum,0)!=1;
    }
}

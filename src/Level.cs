/*
 * Sets up one level button. It labels the button "level LeveLId+1" and unlocks it when LeveLId is
 * below the saved uLevels count, which defaults to 1 so level 0 starts open. An unlocked button
 * then lights one star for each entry saved under levelStars.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Level : MonoBehaviour
{
    public int LeveLId;
    public bool Locked=true;
    public GameObject xLock;
    public GameObject[] Stars;
    public Text _levelName;
    // Start is called before the first frame update
    void Start()
    {
        _levelName.text="level "+(LeveLId+1);
        if(LeveLId<PlayerPrefs.GetInt("uLevels",1))
        {
            Locked=false;
            xLock.SetActive(false);
            GetComponent<Button>().enabled=true;
            int x=PlayerPrefs.GetInt("levelStars"+LeveLId,0);
            for(int i=0;i<x;i++)
            {
                Stars[i].SetActive(true);
            }
        }
        else
        {
            xLock.SetActive(true);
            GetComponent<Button>().enabled=false;
        }
    }
}

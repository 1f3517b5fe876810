/*
 * Shows one randomly chosen tip from the list when started.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandomTips : MonoBehaviour
{
    public Text t;
    public string[] tips;
    void Start()
    {
        int num = Random.Range(0, tips.Length);
        t.text = tips[num];
    }
}

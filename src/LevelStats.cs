using UnityEngine;

/// <summary>
/// Per-level tuning values; the defaults apply unless they are overridden in the inspector.
/// </summary>
public class LevelStats : MonoBehaviour
{
    public int Speed=60;
    public int minRPM=1000;
    public int maxRPM=6000;
    public float leveltime=20.0f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
       
    }
}

// Stand-in for the effects package's EffectSettings, not its code: it keeps the effect's target.
using UnityEngine;

public class EffectSettings : MonoBehaviour
{
    public GameObject Target;
}

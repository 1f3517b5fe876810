// Stand-in for the minimap and compass package, not its code: the map keeps its target and
// canvas, an item can hide its circle area and remove itself, the compass keeps its player.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Canvas;
    /// <summary>Stand-in only: the object the map follows.</summary>
    public GameObject Target;
    public void SetTarget(GameObject target) => Target = target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    /// <summary>Stand-in only: whether the item's circle area shows.</summary>
    public bool circleArea = true;
    public void HideCircleArea() => circleArea = false;
    public void DestroyItem(bool inmediate) => Destroy(this);
}

public class Compass : MonoBehaviour
{
    public Transform Player;
}

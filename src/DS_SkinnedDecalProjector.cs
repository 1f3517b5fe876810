/*
 * Empty subclass of the decal library's skinned projector component; it adds nothing.
 */
using UnityEngine;


public class DS_SkinnedDecalProjector : Edelweiss.DecalSystem.SkinnedDecalProjectorComponent
{

}

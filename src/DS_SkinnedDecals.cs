/*
 * Skinned decals container that attaches DS_SkinnedDecalsMeshRenderer whenever the library adds a
 * skinned mesh renderer component.
 */
using Edelweiss.DecalSystem;
using UnityEngine;


public class DS_SkinnedDecals : Edelweiss.DecalSystem.SkinnedDecals
{
    protected override SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
    {
        return a_GameObject.AddComponent<DS_SkinnedDecalsMeshRenderer>();
    }
}

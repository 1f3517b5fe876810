/*
 * Decals container that attaches DS_DecalsMeshRenderer wherever the library asks for a mesh
 * renderer component.
 */
using Edelweiss.DecalSystem;
using UnityEngine;


public class DS_Decals : Edelweiss.DecalSystem.Decals
{
    protected override DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject a_GameObject)
    {
        return a_GameObject.AddComponent<DS_DecalsMeshRenderer>();
    }
}

// Stand-in for the Edelweiss decal system, not its code: the base classes the project's DS_
// classes derive from. When the library needs a renderer it makes a child object and adds the
// renderer through the protected method that a subclass may override.
using UnityEngine;

namespace Edelweiss.DecalSystem
{
    public class Decals : MonoBehaviour
    {
        public DecalsMeshRenderer AddDecalsMeshRenderer()
        {
            var g = new GameObject("Decals Mesh Renderer");
            g.transform.parent = transform;
            return AddDecalsMeshRendererComponentToGameObject(g);
        }
        protected virtual DecalsMeshRenderer AddDecalsMeshRendererComponentToGameObject(GameObject a_GameObject) => a_GameObject.AddComponent<DecalsMeshRenderer>();
    }

    public class SkinnedDecals : MonoBehaviour
    {
        public SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRenderer()
        {
            var g = new GameObject("Skinned Decals Mesh Renderer");
            g.transform.parent = transform;
            return AddSkinnedDecalsMeshRendererComponentToGameObject(g);
        }
        protected virtual SkinnedDecalsMeshRenderer AddSkinnedDecalsMeshRendererComponentToGameObject(GameObject a_GameObject) => a_GameObject.AddComponent<SkinnedDecalsMeshRenderer>();
    }

    public class DecalsMeshRenderer : MonoBehaviour { }
    public class SkinnedDecalsMeshRenderer : MonoBehaviour { }
    public class DecalProjectorComponent : MonoBehaviour { }
    public class DecalProjectorGroup : MonoBehaviour { }
    public class SkinnedDecalProjectorComponent : MonoBehaviour { }
    public class SkinnedDecalProjectorGroup : MonoBehaviour { }
}

// Stand-in for Unity's UI, scene management, navigation and event system modules, not Unity's
// code: components that keep what is set on them, and scene loading through the player stand-in.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>What the scene wires to a press of the button.</summary>
        public class ButtonClickedEvent
        {
            Action calls;
            public void AddListener(Action call) => calls += call;
            public void Invoke() => calls?.Invoke();
        }
    }
    public class Image : MonoBehaviour { public float fillAmount = 1; }
    public class Outline : MonoBehaviour { public Color effectColor; public Vector2 effectDistance; }

    public class Slider : MonoBehaviour
    {
        float min, max = 1, v;
        public float minValue { get => min; set { min = value; this.value = v; } }
        public float maxValue { get => max; set { max = value; this.value = v; } }
        public float value { get => v; set => v = Mathf.Clamp(value, min, max); }
    }

    public class Dropdown : MonoBehaviour
    {
        int v;
        /// <summary>Stand-in only: what the scene wires to the dropdown's change event.</summary>
        public Action onValueChanged;
        public int value { get => v; set { if (v == value) return; v = value; onValueChanged?.Invoke(); } }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }
    public struct Scene { public int buildIndex; }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        // Both take effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.LoadAsync(sceneBuildIndex);

        internal static void Raise(int buildIndex, bool loaded)
        {
            var s = new Scene { buildIndex = buildIndex };
            if (loaded) sceneLoaded?.Invoke(s, LoadSceneMode.Single); else sceneUnloaded?.Invoke(s);
        }
        internal static void Reset() { sceneLoaded = null; sceneUnloaded = null; }
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    // The scripts only name this namespace.
    class Placeholder { }
}

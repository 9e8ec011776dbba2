// Stand-in for Unity (not Unity's code): the UI components, the event system's pointer check and
// scene loading that src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
        public bool raycastTarget = true;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { listeners.ForEach(l => l()); }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();

        /// <summary>Set by the host while its pointer is on a UI object.</summary>
        public static bool pointerOverUI;

        public bool IsPointerOverGameObject() { return pointerOverUI; }
        public bool IsPointerOverGameObject(int pointerId) { return pointerOverUI; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // Acts at the end of the frame.
        public static void LoadScene(string name) { Runtime.pendingScene = name; }
        public static Scene GetActiveScene() { return new Scene { name = Runtime.sceneName }; }
    }
}

namespace UnityEngine.Sprites
{
    // RewardChest imports this namespace and calls nothing from it.
    public static class DataUtility { }
}

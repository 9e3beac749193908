// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events)
// and its IMGUI (GUI, GUILayout), which records the controls drawn each frame instead of drawing them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }
    }

    public class GUIContent
    {
        public GUIContent(string text, string tooltip)
        {
            this.text = text;
            this.tooltip = tooltip;
        }

        public string text { get; set; }
        public string tooltip { get; set; }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle label { get; } = new GUIStyle();
        public GUIStyle button { get; } = new GUIStyle();
        public GUIStyle toggle { get; } = new GUIStyle();
        public GUIStyle verticalScrollbar { get; } = new GUIStyle();
        public GUIStyle horizontalScrollbar { get; } = new GUIStyle();
        public GUIStyle verticalScrollbarThumb { get; } = new GUIStyle();
        public GUIStyle horizontalScrollbarThumb { get; } = new GUIStyle();
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static GUISkin skin { get; } = new GUISkin();
    }

    public static class GUILayout
    {
        private static List<string> s_Drawn = new List<string>();
        private static readonly List<string> s_Clicks = new List<string>();

        /// <summary>Stand-in only: the controls drawn in the last frame, as "Kind: text".</summary>
        public static IList<string> Drawn { get { return s_Drawn; } }

        /// <summary>Stand-in only: the next Button or Toggle drawn with this text is clicked.</summary>
        public static void Click(string text) { s_Clicks.Add(text); }

        internal static void BeginFrame() { s_Drawn = new List<string>(); }

        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text)
        {
            s_Drawn.Add("Window: " + text);
            func(id);
            return screenRect;
        }

        public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }

        public static void EndScrollView() { }

        public static void BeginHorizontal() { }

        public static void EndHorizontal() { }

        public static void Label(string text) { s_Drawn.Add("Label: " + text); }

        public static bool Button(GUIContent content)
        {
            s_Drawn.Add("Button: " + content.text);
            return s_Clicks.Remove(content.text);
        }

        public static bool Toggle(bool value, GUIContent content)
        {
            s_Drawn.Add("Toggle: " + content.text + " " + value);
            return s_Clicks.Remove(content.text) ? !value : value;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public bool raycastTarget { get; set; } = true;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        // Blank art has no size of its own; the rect keeps its size.
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> m_Listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { m_Listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in m_Listeners.ToArray()) call();
        }
    }
}

// Stand-in for Unity's immediate-mode GUI (GUI.Label, GUIStyle, GUIStyleState, TextAnchor): nothing is drawn.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style)
        {
        }
    }
}

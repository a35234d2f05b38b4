// Stand-in for the Unity engine's immediate GUI and GUI textures (UnityEngine): each drawing call adds a line to the
// frame's drawn list, and a button answers the frame's click.
namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState hover = new GUIStyleState();
        public int fontSize;
        public TextAnchor alignment;
    }

    /// <summary>On screen at its position, a viewport fraction, plus pixelInset, counted from the bottom-left.</summary>
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Rect pixelInset;
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text) => Button(position, text, null);

        /// <summary>True when the frame's click lies inside; drawn with the hover background while the mouse is over it.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            bool over = Host.Inside(position, Host.mouse);
            Draw("Button", position, text, style == null ? null : over ? style.hover.background : style.normal.background);
            return over && Host.click;
        }

        public static void Label(Rect position, string text, GUIStyle style) => Draw("Label", position, text, null);

        public static void Box(Rect position, string text) => Draw("Box", position, text, null);

        public static void DrawTexture(Rect position, Texture image) => Draw("DrawTexture", position, "", image);

        static void Draw(string kind, Rect position, string text, Texture texture) =>
            Host.Drawn.Add($"{kind} {position} \"{text}\" {texture?.name}".TrimEnd());
    }
}

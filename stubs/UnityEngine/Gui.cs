// Stand-in for the Unity engine (not Unity itself): the immediate-mode GUI. Nothing is drawn; each
// control of a pass is recorded as a line of the screen, and the host's click, typing and slider
// value are taken by the controls of the next pass.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();

        public static implicit operator GUIStyle(string styleName) { return new GUIStyle { name = styleName }; }
    }

    public class GUISkin : Object { }

    public static class GUI
    {
        public static GUISkin skin;
        public static Color color = Color.white;
        public static int depth;

        /// <summary>The controls of the last whole pass, one line each: "Kind: caption or value".</summary>
        public static List<string> screen = new List<string>();
        internal static List<string> pass = new List<string>();
        static string click, typeLabel, typeText;
        static bool clicked, typeNext;
        static float? slide;

        /// <summary>Runs a frame in which the first button with this caption (a texture button: its texture's name) is pressed; false when none was drawn.</summary>
        public static bool Click(string caption)
        {
            click = caption;
            clicked = false;
            Engine.Frame();
            return clicked;
        }

        /// <summary>The text goes into the next text field drawn after a label whose first word is the given one.</summary>
        public static void Type(string label, string text) { typeLabel = label; typeText = text; }

        /// <summary>The next vertical slider takes this value.</summary>
        public static void Slide(float value) { slide = value; }

        internal static void BeginPass() { pass = new List<string>(); }

        internal static void EndPass()
        {
            screen = pass;
            click = typeLabel = null;
        }

        static void Show(string kind, string text) { pass.Add(kind + ": " + text); }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Show("Button", text);
            if (click == null || click != text)
                return false;
            click = null;
            clicked = true;
            return true;
        }

        public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, image?.name ?? "", style); }

        public static void Label(Rect position, string text, GUIStyle style = null)
        {
            Show("Label", text);
            typeNext = typeLabel != null && (text ?? "").Split(' ')[0] == typeLabel;
        }

        public static void Box(Rect position, string text, GUIStyle style) { Show("Box", text); }

        public static void DrawTexture(Rect position, Texture image) { Show("Texture", image?.name); }

        public static string TextField(Rect position, string text, int maxLength, GUIStyle style = null)
        {
            if (typeNext)
            {
                text = typeText.Length > maxLength ? typeText.Substring(0, maxLength) : typeText;
                typeLabel = null;
                typeNext = false;
            }
            Show("TextField", text);
            return text;
        }

        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb)
        {
            if (slide.HasValue)
                value = Math.Clamp(slide.Value, Math.Min(topValue, bottomValue), Math.Max(topValue, bottomValue));
            slide = null;
            Show("Slider", value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            return value;
        }

        public static void BeginGroup(Rect position, GUIStyle style) { }
        public static void BeginGroup(Rect position, Texture image) { }
        public static void EndGroup() { }
    }
}

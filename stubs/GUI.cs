// Stand-in for the Unity engine's immediate-mode GUI (UnityEngine): nothing is rendered. Each
// control reacts to a click that the host delivers inside its rect, and the texts drawn in the
// last pass are kept for the host to print.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType
    {
        MouseDown, Repaint
    }

    public class Event
    {
        public static Event current = new Event();
        public Vector2 mousePosition;
        public EventType type = EventType.Repaint;
    }

    /// <summary>
    /// A blank placeholder skin.
    /// </summary>
    public class GUISkin
    {
        public GUIStyle GetStyle(string styleName)
        {
            return new GUIStyle();
        }
    }

    public class GUIStyle
    {
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static bool changed;
        // What the controls drew in this pass: the stand-in's screen.
        public static readonly List<KeyValuePair<Rect, string>> drawn = new List<KeyValuePair<Rect, string>>();

        private static bool clicked(Rect position)
        {
            return Event.current.type == EventType.MouseDown && position.Contains(Event.current.mousePosition);
        }

        public static void Label(Rect position, string text)
        {
            drawn.Add(new KeyValuePair<Rect, string>(position, text));
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Label(position, text);
        }

        public static void Box(Rect position, string text)
        {
            Label(position, text);
        }

        public static bool Button(Rect position, string text)
        {
            Label(position, text);
            return clicked(position);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            return Button(position, text);
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            if (clicked(position))
            {
                float newValue = leftValue + (Event.current.mousePosition.x - position.x) / position.width * (rightValue - leftValue);
                changed |= newValue != value;
                value = newValue;
            }
            Label(position, value.ToString("F2"));
            return value;
        }

        public static bool Toggle(Rect position, bool value, string text)
        {
            if (clicked(position))
            {
                changed = true;
                value = !value;
            }
            Label(position, (value ? "[x] " : "[ ] ") + text);
            return value;
        }

        /// <summary>
        /// One column: the clicked row is selected.
        /// </summary>
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
        {
            if (clicked(position))
            {
                int row = (int)((Event.current.mousePosition.y - position.y) * texts.Length / position.height);
                changed |= row != selected;
                selected = row;
            }
            float rowHeight = position.height / texts.Length;
            for (int i = 0; i < texts.Length; i++)
            {
                Label(new Rect(position.x, position.y + i * rowHeight, position.width, rowHeight), (i == selected ? "[x] " : "[ ] ") + texts[i]);
            }
            return selected;
        }
    }
}

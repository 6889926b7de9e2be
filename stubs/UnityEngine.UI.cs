// Stand-in for Unity's UI (UnityEngine.UI): only the members that src/ calls.
using System;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour { }

    // The value is kept within 0..maxValue.
    public class Slider : Behaviour
    {
        public float maxValue = 1f;
        float current;
        public float value { get { return current; } set { current = Math.Clamp(value, 0f, maxValue); } }
    }
}

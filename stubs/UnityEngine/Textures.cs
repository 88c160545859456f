// Stands in for the Unity engine: textures, styles and skins, only what the library and its example
// call. A texture keeps its pixels; what Apply uploads is what GUI.DrawTexture reports.
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32
    }

    public enum ScaleMode
    {
        StretchToFill
    }

    public class Texture : Object
    {
        public int width { get; protected set; }

        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        private readonly Color[] pixels;
        private readonly Color[] applied;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
            applied = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        public void Apply()
        {
            pixels.CopyTo(applied, 0);
        }

        /// <summary>The first pixel as last applied, which is what the renderer shows.</summary>
        internal Color AppliedFirstPixel
        {
            get { return applied[0]; }
        }
    }

    public class GUIStyle
    {
        public string name { get; set; } = "";
    }

    public sealed class GUISkin : ScriptableObject
    {
        public GUIStyle button { get; set; } = new GUIStyle { name = "button" };

        public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };

        public GUIStyle label { get; set; } = new GUIStyle { name = "label" };

        public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };

        public GUIStyle horizontalSlider { get; set; } = new GUIStyle { name = "horizontalslider" };

        public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle { name = "horizontalsliderthumb" };

        public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];

        /// <summary>The skin's style of that name, built-in or custom, else null.</summary>
        public GUIStyle FindStyle(string styleName)
        {
            return new[] { button, toggle, label, textField, horizontalSlider, horizontalSliderThumb }
                .Concat(customStyles).FirstOrDefault(s => s != null && s.name == styleName);
        }
    }
}

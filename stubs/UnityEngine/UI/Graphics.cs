// Stand-in for Unity's UI graphics: the state a screen shows (texts, images), kept for reading.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// Reading material with none set gives null here, whereas Unity's Graphic gives its
        /// default material.
        /// </summary>
        public Material material;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        string m_Text = string.Empty;
        public FontStyle fontStyle;

        /// <summary>As Unity's: null is kept as an empty text.</summary>
        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }

    public class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled,
        }

        public Sprite sprite;
        public Type type;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }
}

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic,
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1.0f;
        public bool interactable = true;
    }

    public class Canvas : Behaviour
    {
    }
}

// Stand-in for Unity's UI (not Unity's code): canvases and the widgets' plain state.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
    public sealed class Text : Behaviour
    {
        public string text = "";
    }

    public sealed class Image : Behaviour
    {
        float fill = 1;

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public sealed class RawImage : Behaviour
    {
        public Texture texture;
    }

    public sealed class Button : Behaviour
    {
        public bool interactable = true;
    }
}

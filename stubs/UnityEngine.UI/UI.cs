// Stand-in for the Unity engine's UI components (UnityEngine.UI): they hold what the scripts set and draw
// nothing. The start reads Text.text to show the screen.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        Image imageField;
        /// <summary>The graphic the button tints: the one set, else the Image on the button's own object.</summary>
        public Image image { get => imageField ? imageField : gameObject?.GetComponent<Image>(); set => imageField = value; }
    }

    public class Button : Selectable { }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
    }
}

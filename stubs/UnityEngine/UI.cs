// Stand-in for Unity's UI package (UnityEngine.UI): texts, images, buttons and toggles that hold their
// state for the game and the host's print.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
    }
}

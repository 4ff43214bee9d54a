// Stand-in for Unity's UI components (UnityEngine.UI): an image's sprite and colour and a text's
// string and style are kept, nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text;
        public FontStyle fontStyle;
    }
}

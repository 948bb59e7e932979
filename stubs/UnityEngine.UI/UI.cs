// Plain stand-in for Unity's UI components: the fields the game's scripts set and read.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = Color.black;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;
    }
}

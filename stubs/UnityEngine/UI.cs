// Stand-in for the Unity engine (not Unity's code): the UI components the game's scripts call.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;

        /// <summary>A player's click: reaches onClick only while active and interactable.</summary>
        public void OnPointerClick()
        {
            if (gameObject.activeInHierarchy && interactable)
                onClick.Invoke();
        }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class ScrollRect : MonoBehaviour
    {
        public UnityEvent<Vector2> onValueChanged = new UnityEvent<Vector2>();
        public Scrollbar horizontalScrollbar;
    }

    public class Scrollbar : MonoBehaviour
    {
        public float value;
    }

    public class HorizontalLayoutGroup : MonoBehaviour
    {
        public float spacing;
        public RectOffset padding = new RectOffset();
    }
}

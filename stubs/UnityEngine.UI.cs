// Stand-in for Unity's UI widgets (UnityEngine.UI): plain holders of what the game sets on them.
// Nothing is drawn; the example's `show` prints them and its `tap` clicks a Button.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;

        /// <summary>Sprites have no pixel size here, so there is nothing to resize to.</summary>
        public void SetNativeSize()
        {
        }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class ScrollRect : Behaviour
    {
        public float horizontalNormalizedPosition;
    }
}

// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems):
// the state that the game sets and reads; nothing is drawn and no event is raised.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public Color color = Color.white;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0, 1); } }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    /// <summary>
    /// No onClick event here, unlike Unity's Button.
    /// </summary>
    public class Button : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

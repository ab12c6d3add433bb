// Stand-in for the Unity engine: the UI components and the drag event that the scripts use.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta { get; set; }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;
    }

    public class Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;

        public virtual void OnDrag(PointerEventData eventData) => SetContentAnchoredPosition(content.anchoredPosition + eventData.delta);

        /// <summary>
        /// Snaps the content back to zero, where Unity's ScrollRect only ends the drag.
        /// </summary>
        public virtual void OnEndDrag(PointerEventData eventData) => SetContentAnchoredPosition(Vector2.zero);

        protected virtual void SetContentAnchoredPosition(Vector2 position) => content.anchoredPosition = position;
    }
}

/*
 * Turns a ScrollRect into a virtual joystick. Dragging keeps the knob inside a circle, and Update
 * publishes the knob's offset divided by that circle's radius, which Player reads through
 * getInput.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollCircle : ScrollRect
{
    public static ScrollCircle instance;

    private float radius;
    private Vector2 output;
    public Vector2 getInput { get { return output; } }
    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Radius is 45% of the rect's width. For example, a width of 200 gives 90, so a knob at
        // (45, 0) outputs (0.5, 0).
        radius = (transform as RectTransform).sizeDelta.x * 0.45f;
    }

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);

        var contentPosition = content.anchoredPosition;

        if (contentPosition.magnitude > radius)
        {
            contentPosition = contentPosition.normalized * radius;
            SetContentAnchoredPosition(contentPosition);
        }
    }
    //外部获取输出信号
    private void Update()
    {
        output = content.localPosition / radius;
    }
}

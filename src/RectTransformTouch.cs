/*
 * Turns mouse presses into touch-down and click events for a RectTransform without using the UI
 * event system. Each frame it maps the mouse through the main camera into world space, then into
 * local space, and tests the point against the rect. A press inside fires onTouchDown. A release
 * inside, after such a press, fires onClicked. Without a RectTransform the component destroys
 * itself in Start.
 */
using UnityEngine;

public class RectTransformTouch : MonoBehaviour
{
    RectTransform rectTransform;

    public UnityEngine.Events.UnityEvent onTouchDown;
    public UnityEngine.Events.UnityEvent onClicked;

    bool isMouseDownInside = false;

    void Start ()
    {
        rectTransform = GetComponent<RectTransform>();
        if (rectTransform == null)
            Destroy(this);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (rectTransform.rect.Contains(transform.InverseTransformPoint(point)))
            {
                onTouchDown.Invoke();
                // Only a press inside the rect lets a release inside it count as a click.
                isMouseDownInside = true;
            }
        }

        if(Input.GetMouseButtonUp(0) && isMouseDownInside)
        {
            Vector2 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (rectTransform.rect.Contains(transform.InverseTransformPoint(point)))
            {
                onClicked.Invoke();
            }
            // Resets on every release, inside or outside the rect, so each click needs a fresh
            // press inside.
            isMouseDownInside = false;
        }
    }
}

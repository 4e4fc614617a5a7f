/*
 * A touch joystick. On pointer down and on drag, it measures the offset from the background centre
 * to the pointer and keeps the knob within movementRange. It publishes a unit direction and its
 * angle in static fields for other code to read. Reset recentres the knob and sets direction to
 * zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveJoystick : MonoBehaviour, IPointerUpHandler, IDragHandler, IPointerDownHandler
{
    public int movementRange;
    public RectTransform buttonBack;
    public RectTransform buttonKnob;

    public static Vector2 direction;
    public static float angle;

    public void Reset()
    {
        buttonKnob.position = buttonBack.position;
        direction = Vector2.zero;
    }

    void MyUpdate(PointerEventData data)
    {
        Vector2 pos = data.position;

        Vector2 backPos = buttonBack.position;

        Vector2 v = pos - backPos;

        // A zero offset is skipped, so direction is never set to a zero vector by a tap on the
        // exact centre, and the last direction is kept.
        if (v.sqrMagnitude > 0)
        {
            if (v.magnitude > movementRange)
            {
                // For example, with movementRange 100 and the pointer 300 pixels to the right, the
                // knob is placed 100 pixels to the right.
                pos = backPos + v.normalized * movementRange;
            }

            buttonKnob.position = pos;

            direction = v.normalized;
            // The angle is in degrees, with 0 pointing right and values rising counterclockwise.
            angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        MyUpdate(eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        MyUpdate(eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
    }
}

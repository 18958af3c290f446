/*
 * Turns pointer drags on a UI joystick into a direction vector no longer than 1, and moves the
 * knob to match. Pressing the pointer down is handled as a drag. Releasing it launches the ball
 * through Player and puts the knob back in the center.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CueController : MonoBehaviour, IDragHandler, IPointerDownHandler, IPointerUpHandler
{
    public Image jsContainer;
    public Image joystick;

    public Vector3 InputDirection;

    // Use this for initialization
    void Start()
    {
        InputDirection = Vector3.zero;
    }

    public void OnDrag(PointerEventData ped)
    {
        Vector2 pos = Vector2.zero;

        RectTransformUtility.ScreenPointToLocalPointInRectangle
        (jsContainer.rectTransform,
            ped.position,
            ped.pressEventCamera,
            out pos);

        // Divides by the container size, so the position runs from 0 to 1 across a container with
        // pivot 0.
        pos.x = (pos.x / jsContainer.rectTransform.sizeDelta.x);
        pos.y = (pos.y / jsContainer.rectTransform.sizeDelta.y);

        // This maps the position to the range -1 to 1; for example, a 300-wide container with
        // pivot 0 and a touch at local x 225 gives 0.75, then 0.5.
        float x = (jsContainer.rectTransform.pivot.x == 1) ? pos.x * 2 + 1 : pos.x * 2 - 1;
        float y = (jsContainer.rectTransform.pivot.y == 1) ? pos.y * 2 + 1 : pos.y * 2 - 1;

        InputDirection = new Vector3(x, y, 0);
        // Only vectors longer than 1 are shortened: (0.8, 0.8) has length about 1.13 and becomes
        // about (0.707, 0.707).
        InputDirection = (InputDirection.magnitude > 1) ? InputDirection.normalized : InputDirection;

        // The knob moves at most a third of the container size; for example, x 0.5 in a 300-wide
        // container moves it 50 units.
        joystick.rectTransform.anchoredPosition =
            new Vector3(
                InputDirection.x * (jsContainer.rectTransform.sizeDelta.x / 3),
                    InputDirection.y * jsContainer.rectTransform.sizeDelta.y / 3);
    }

    public void OnPointerDown(PointerEventData ped)
    {
        OnDrag(ped);
    }

    public void OnPointerUp(PointerEventData ped)
    {
        // The ball is launched through the first Player that FindObjectOfType returns.
        FindObjectOfType<Player>().LaunchBall();
        joystick.rectTransform.anchoredPosition = Vector3.zero;
    }
}

/*
 * Each frame draws the line from the white ball, which collapses to zero length unless a locally
 * owned Player has the turn and no shot running. In that case the aim comes from CueController's
 * joystick, and the outline circle follows the line's end unless snappedOnBall holds it. Any
 * change in aim clears snappedOnBall.
 */
using UnityEngine;

// On the white ball: shows the aim line while the local player may shoot, and the circle
// where the white ball would go.
public class WhiteBallLauncher : MonoBehaviour
{
    public Transform circle;
    public float force = 10f;
    public float lineLength = 3f;
    public bool snappedOnBall;
    Vector3 aim;

    void Update()
    {
        Vector3 end = transform.position;

        foreach (Player player in FindObjectsOfType<Player>())
        {
            if (player.GetComponent<PhotonView>().isMine && player.hasTurn && !player.shotRunning)
            {
                Vector3 input = FindObjectOfType<CueController>().InputDirection;
                // The joystick's y goes into z because the table lies in the x-z plane.
                Vector3 newAim = new Vector3(input.x, 0, input.y);

                // Any nonzero difference counts as a new aim and releases a snapped circle.
                if (Vector3.Distance(newAim, aim) > 0)
                {
                    aim = newAim;
                    snappedOnBall = false;
                }

                end = transform.position + aim * lineLength;

                if (!snappedOnBall)
                {
                    // The circle takes the ball's world scale, 0.1 for the balls built in the
                    // scenes.
                    SetCircle(end, transform.lossyScale.x);
                }
            }
        }

        GetComponent<LineRenderer>().SetPosition(0, transform.position);
        GetComponent<LineRenderer>().SetPosition(1, end);
    }

    public void SetCircle(Vector3 position, float scale)
    {
        circle.position = position;
        circle.localScale = new Vector3(scale, scale, scale);
    }
}

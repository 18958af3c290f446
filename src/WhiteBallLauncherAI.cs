/*
 * Keeps the aim as an angle in degrees about the vertical axis: 0 points along +x and 90 along +z.
 * The person's "Horizontal" input turns it at turnSpeed degrees per second. AimAt sets the angle
 * straight from a target position, and both clear snappedOnBall. Update draws the line and moves
 * the circle only while the local player has the turn and no shot is running; otherwise the line
 * collapses onto the ball.
 */
using UnityEngine;

// On the white ball in the game against the computer: the person turns the aim with the
// "Horizontal" axis; the computer aims with AimAt.
public class WhiteBallLauncherAI : MonoBehaviour
{
    public Transform circle;
    public float force = 10f;
    public float lineLength = 3f;
    public float turnSpeed = 90f;
    public float angle;
    public bool snappedOnBall;

    void Update()
    {
        Vector3 end = transform.position;

        foreach (PlayerAI player in FindObjectsOfType<PlayerAI>())
        {
            if (player.isLocal && player.hasTurn && !player.shotRunning)
            {
                float turn = Input.GetAxis("Horizontal");

                if (turn != 0)
                {
                    // Positive input lowers the angle. With turn 1 and deltaTime 0.02, the angle
                    // drops by 1.8 degrees.
                    angle -= turn * turnSpeed * Time.deltaTime;
                    snappedOnBall = false;
                }

                end = transform.position + GetAim() * lineLength;

                if (!snappedOnBall)
                {
                    SetCircle(end, transform.lossyScale.x);
                }
            }
        }

        GetComponent<LineRenderer>().SetPosition(0, transform.position);
        GetComponent<LineRenderer>().SetPosition(1, end);
    }

    public Vector3 GetAim()
    {
        // Always a unit vector in the x-z plane, so the line is exactly lineLength long.
        return new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), 0, Mathf.Sin(angle * Mathf.Deg2Rad));
    }

    public void AimAt(Vector3 target)
    {
        // Atan2 takes the z difference before the x difference. From a ball at (-2, 0, 0) to a
        // target at (0, 0, 2) both differences are 2, giving 45 degrees.
        angle = Mathf.Atan2(target.z - transform.position.z, target.x - transform.position.x) * Mathf.Rad2Deg;
        snappedOnBall = false;
    }

    public void SetCircle(Vector3 position, float scale)
    {
        circle.position = position;
        circle.localScale = new Vector3(scale, scale, scale);
    }
}

/*
 * Handles a networked pool ball's collision sound, its wrong-kind warning sign and how it snaps
 * the cue's aim circle onto itself. Trigger checks run only on the client whose local Player holds
 * the turn in GameManager. On that client, touching the aim line or the white-ball outline snaps
 * the WhiteBallLauncher circle to this ball. It also shows the sign when the ball's kind differs
 * from the player's kind.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    public Vector3 initialPos = Vector3.zero;
    public AudioClip collisionSound;
    private SpriteRenderer sign;

    public BallColor ballColor;
    public BallKind ballKind;

    void Start()
    {
        initialPos = gameObject.transform.position;

        GetComponent<AudioSource>().clip = collisionSound;

        // A white ball never looks up a sign, and every sign toggle below checks the color first,
        // so the field stays unset for it.
        if (ballColor != BallColor.white)
        {
            sign = GetComponentInChildren<SpriteRenderer>();
        }

        DisableWarning();
    }

    void OnCollisionEnter(Collision collision)
    {
        // Prevent Overlapping
        if (collision.collider.GetComponent<Ball>())
        {
            // Both balls get this callback, so the first one to run, while its own source is
            // enabled, mutes the other's source and only one sound plays; OnCollisionExit turns
            // the source back on.
            if (GetComponent<AudioSource>().enabled)
            {
                collision.collider.GetComponent<AudioSource>().enabled = false;
            }
        }

        // Enable Audio
        if (FindObjectOfType<GameManager>().gameStarted)
        {
            // Only horizontal speed counts. For example, velocity (1.5, 0, 2.1) plays the clip
            // because z is at least 2, while (1.9, 3, 1.9) does not.
            float velocityX = Mathf.Abs(GetComponent<Rigidbody>().velocity.x);
            float velocityZ = Mathf.Abs(GetComponent<Rigidbody>().velocity.z);
            if (velocityX >= 2f || velocityZ >= 2f)
            {
                GetComponent<AudioSource>().Play();
            }
        }
    }

    void OnCollisionExit(Collision collision)
    {
        GetComponent<AudioSource>().enabled = true;
    }

    void OnTriggerEnter(Collider collider)
    {
        BallKind keyKind = BallKind.solid;
        bool turnIsMine = false;

        // If several players match, the last one found sets keyKind; if none match, the method
        // returns before keyKind is used.
        Player[] players = FindObjectsOfType<Player>();

        foreach (Player player in players)
        {
            if (player.GetComponent<PhotonView>().isMine && player.id == FindObjectOfType<GameManager>().playerHasTurn)
            {
                turnIsMine = true;
                keyKind = player.GetBallKind();
            }
        }

        if (!turnIsMine)
        {
            return;
        }

        if (collider.name == "Line Collider" ||
            collider.name == "White Ball Outline")
        {
            // The warning appears only after kinds are settled: the kind menu is closed, a first
            // ball is already scored, the ball is neither white nor black, and its kind is not the
            // player's kind.
            if (!FindObjectOfType<KindMenu>().choosing &&
                FindObjectOfType<Shredder>().isFirstBallScored &&
                ballColor != BallColor.white &&
                ballColor != BallColor.black)
            {
                if (keyKind != ballKind)
                {
                    EnableWarning();
                }
            }
        }

        if (collider.name == "Line Collider" ||
            collider.name == "White Ball Outline")
        {
            // Snapping does not depend on the warning check above, so the black ball and
            // correct-kind balls also snap.
            if (ballColor != BallColor.white)
            {
                Snap();
            }            
        }
    }

    public void Snap()
    {
        // snap me
        Vector3 targetSnapPosition = gameObject.transform.position;
        // The x component of the world scale is passed as the circle size, which assumes the ball
        // is scaled evenly.
        float targetSnapScale  = gameObject.transform.lossyScale.x;

        FindObjectOfType<WhiteBallLauncher>().SetCircle(targetSnapPosition, targetSnapScale);
        FindObjectOfType<WhiteBallLauncher>().snappedOnBall = true;
    }

    void OnTriggerExit(Collider collider)
    {
        DisableWarning();
    }

    public void RemoveLine()
    {
        if (ballColor != BallColor.white)
        {
            // Setting both ends to the origin collapses the line so that nothing is drawn.
            GetComponent<LineRenderer>().SetPosition(0, Vector3.zero);
            GetComponent<LineRenderer>().SetPosition(1, Vector3.zero);

            DisableWarning();
        }        
    }

    void EnableWarning()
    {
        // EnableWarning is only reached for non-white balls, which have looked up sign in Start.
        sign.enabled = true;
    }

    void DisableWarning()
    {
        if (ballColor != BallColor.white)
        {
            sign.enabled = false;
        }
    }
}

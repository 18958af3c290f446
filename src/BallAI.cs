/*
 * Offline counterpart of Ball, for games against the computer, using PlayerAI, GameManagerAI,
 * KindMenuAI, ShredderAI and WhiteBallLauncherAI instead of their networked types. It plays
 * collision sounds, shows a warning sign on a ball of the wrong kind, and snaps the launcher's aim
 * circle to a touched ball. It checks PlayerAI.isLocal rather than a PhotonView to decide whose
 * turn it is.
 */
using UnityEngine;

public class BallAI : MonoBehaviour
{
    public Vector3 initialPos = Vector3.zero;
    public AudioClip collisionSound;
    private SpriteRenderer sign;

    public BallKind ballKind;
    public BallColor ballColor;

    bool snapped = false;

    private PlayerAI[] players;
    private GameManagerAI gameManager;
    private WhiteBallLauncherAI whiteBallLauncher;

    /// <summary>
    /// Start caches the launcher, the game manager and the players once, and the trigger and snap
    /// handlers use those cached references.
    /// </summary>
    void Start()
    {
        whiteBallLauncher = FindObjectOfType<WhiteBallLauncherAI>();

        gameManager = FindObjectOfType<GameManagerAI>();

        // The player list is filled only once, so PlayerAI objects created after this ball starts
        // are not seen by OnTriggerEnter.
        players = FindObjectsOfType<PlayerAI>();

        initialPos = gameObject.transform.position;

        GetComponent<AudioSource>().clip = collisionSound;

        if (ballColor != BallColor.white)
        {
            sign = GetComponentInChildren<SpriteRenderer>();
        }

        DisableWarning();
    }

    void OnCollisionEnter(Collision collision)
    {
        // Prevent Overlapping
        if (collision.collider.GetComponent<BallAI>())
        {
            // Of two colliding balls, the first to run mutes the other's sound, and
            // OnCollisionExit enables it again, so only one clip plays per hit.
            if (GetComponent<AudioSource>().enabled)
            {
                collision.collider.GetComponent<AudioSource>().enabled = false;
            }
        }

        // Enable Audio
        if (FindObjectOfType<GameManagerAI>().gameStarted)
        {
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

    void OnTriggerEnter (Collider collider)
    {
        BallKind keyKind = BallKind.solid;
        bool turnIsMine = false;

        foreach (PlayerAI player in players)
        {
            // Only a local player whose id equals gameManager.playerHasTurn passes this test; if
            // none does, the method returns early and the default solid kind is never used.
            if (player.isLocal && player.id == gameManager.playerHasTurn)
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
            // This shows the sign only for a colored, non-black ball whose kind differs from the
            // player's, and only once kinds are fixed, with the menu closed and a first ball
            // scored.
            if (!FindObjectOfType<KindMenuAI>().choosing &&
                FindObjectOfType<ShredderAI>().isFirstBallScored &&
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
            // Every non-white ball snaps the circle here, whether or not a warning was shown.
            if (ballColor != BallColor.white)
            {
                Snap();
            }
        }
    }

    void OnTriggerExit(Collider collider)
    {
        // The color is checked again here, although DisableWarning already checks it itself.
        if (ballColor != BallColor.white)
        {
            DisableWarning();
        }
    }

    public void Snap()
    {
        // snap me
        Vector3 targetSnapPosition = gameObject.transform.position;
        // The circle size comes from the x world scale, for example 0.5 for a ball scaled evenly
        // to 0.5.
        float targetSnapScale = gameObject.transform.lossyScale.x;

        whiteBallLauncher.SetCircle(targetSnapPosition, targetSnapScale);
        whiteBallLauncher.snappedOnBall = true;
    }

    public void RemoveLine()
    {
        if (ballColor != BallColor.white)
        {
            // Both line points go to the origin, so the line is drawn with zero length.
            GetComponent<LineRenderer>().SetPosition(0, Vector3.zero);
            GetComponent<LineRenderer>().SetPosition(1, Vector3.zero);

            DisableWarning();
        }
    }

    void EnableWarning()
    {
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

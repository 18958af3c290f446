/*
 * Handles one pocket of the single-device AI table. Any ball that falls in is given a push toward
 * the outside of its pocket, and a black ball settles the game when declaration is on. The
 * id-to-direction map runs in the XZ plane, matching a table laid flat. Choosing a pocket is local
 * only, with no network message.
 */
using UnityEngine;
using UnityEngine.UI;

public class HoleAI : MonoBehaviour
{
    [Tooltip("Id: 1 - 6")]
    public int id;
    public Button chooseButton;
    public bool declared;
    private Vector3 velocity = Vector3.one;

    private void Start()
    {
        chooseButton.gameObject.SetActive(false);
        Vector3 dir1 = (Vector3.right + Vector3.forward);
        Vector3 dir2 = (Vector3.right + Vector3.back);
        Vector3 dir3 = (Vector3.left + Vector3.back);
        Vector3 dir4 = (Vector3.left + Vector3.forward);
        Vector3 dir5 = Vector3.forward;
        Vector3 dir6 = Vector3.back;
        Vector3[] dirs = new Vector3[] { dir1, dir2, dir3, dir4, dir5, dir6 };
        // Ids outside 1 to 6 fall outside the six-entry array and throw.
        velocity = dirs[id - 1];
    }

    private void OnTriggerEnter(Collider collider)
    {
        if (collider.GetComponent<BallAI>())
        {
            // Adds a downward pull to the pocket's direction. For example, id 1 gives (1,0,1) +
            // (0,-1,0) = (1,-1,1).
            collider.GetComponent<Rigidbody>().velocity = velocity + Vector3.down;

            if (collider.GetComponent<BallAI>().ballColor == BallColor.black && FindObjectOfType<GameManagerAI>().holeDeclaration)
            {
                PlayerAI player = FindObjectOfType<PlayerAI>();
                PlayerAI opponent = FindObjectOfType<PlayerAI>();

                foreach (PlayerAI p in FindObjectsOfType<PlayerAI>())
                {
                    if (p.hasTurn)
                    {
                        player = p;
                    }
                    else
                    {
                        opponent = p;
                    }
                }

                // A black ball sunk on a non-local turn is a win for that player, whether or not a
                // pocket was declared.
                if (!player.isLocal)
                {
                    player.WinByBlackBallScore();
                    return;
                }

                if (declared)
                {
                    player.WinDeclaration();
                }
                else
                {
                    opponent.WinByWrongHole();
                }
            }
        }
    }

    public void ActivateSelection()
    {
        chooseButton.gameObject.SetActive(true);
    }

    public void Choose()
    {
        chooseButton.GetComponentInChildren<Text>().text = string.Empty;
        Color32 col = Color.green;
        col.a = 80;
        chooseButton.GetComponent<Image>().color = col;
        declared = true;

        // Unlike the networked hole, this hides every other undeclared pocket's button, whatever
        // its text.
        foreach (HoleAI hole in FindObjectsOfType<HoleAI>())
        {
            if (!hole.declared && hole != this)
            {
                hole.DeactivateSelection();
            }
        }
    }

    public void DeactivateSelection()
    {
        chooseButton.gameObject.SetActive(false);
    }
}

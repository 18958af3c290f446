/*
 * Handles one of six pockets in the networked hole-declaration mode. A player marks the pocket
 * they call with Choose; the other client sees it through a buffered RPC. When the black ball
 * falls in, the shooter's owning client settles the game. A declared pocket wins for the shooter,
 * and any other pocket wins for the opponent.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hole : MonoBehaviour
{
    [Tooltip("Id: 1 - 6")]
    public int id;
    public Button chooseButton;
    public bool declared;
    private Vector3 velocity = Vector3.one;

    private void Start()
    {
        chooseButton.gameObject.SetActive(false);
        Vector3 dir1 = (Vector3.right + Vector3.up);
        Vector3 dir2 = (Vector3.right + Vector3.down);
        Vector3 dir3 = (Vector3.left + Vector3.down);
        Vector3 dir4 = (Vector3.left + Vector3.up);
        Vector3 dir5 = Vector3.down;
        Vector3 dir6 = Vector3.up;
        Vector3[] dirs = new Vector3[] { dir1, dir2, dir3, dir4, dir5, dir6 };
        // Ids outside 1 to 6 fall outside the six-entry array and throw.
        velocity = dirs[id - 1];
    }

    private void OnTriggerEnter(Collider collider)
    {
        // Only the black ball counts, and only when the manager has hole declaration turned on.
        if (collider.GetComponent<Ball>() && collider.GetComponent<Ball>().ballColor == BallColor.black && FindObjectOfType<GameManager>().holeDeclaration)
        {
            // Both start as any Player, so each has a value even if the loop below finds no match
            // for it.
            Player player = FindObjectOfType<Player>();
            Player opponent = FindObjectOfType<Player>();

            foreach (Player p in FindObjectsOfType<Player>())
            {
                if (p.hasTurn)
                {
                    // Only the client that owns the shooter goes on, so the result is decided once
                    // rather than on both clients.
                    if (!p.GetComponent<PhotonView>().isMine)
                    {
                        return;
                    }
                    player = p;
                }
                else
                {
                    opponent = p;
                }
            }

            // declared is set only by the local Choose, so it is true only on the client that
            // called this pocket.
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

    public void ActivateSelection()
    {
        chooseButton.gameObject.SetActive(true);
    }

    public void Choose()
    {
        declared = true;
        chooseButton.gameObject.SetActive(true);
        chooseButton.GetComponentInChildren<Text>().text = string.Empty;
        Color32 col = Color.green;
        // Alpha 80 out of 255 leaves the tint mostly see-through.
        col.a = 80;
        chooseButton.GetComponent<Image>().color = col;

        foreach (Hole hole in FindObjectsOfType<Hole>())
        {
            // Other buttons whose text is still non-empty are hidden. The chosen button's text was
            // cleared above, so it stays visible.
            if (!hole.declared && hole != this && hole.chooseButton.GetComponentInChildren<Text>().text != string.Empty)
            {
                hole.DeactivateSelection();
            }
        }

        // OthersBuffered sends the choice to the opponent and to anyone joining later, but not
        // back to this client.
        GetComponent<PhotonView>().RPC("Choose_RPC", PhotonTargets.OthersBuffered);
    }

    [PunRPC]
    public void Choose_RPC()
    {
        chooseButton.gameObject.SetActive(true);
        chooseButton.GetComponentInChildren<Text>().text = string.Empty;
        Color32 col = Color.red;
        col.a = 80;
        chooseButton.GetComponent<Image>().color = col;

        foreach (Hole hole in FindObjectsOfType<Hole>())
        {
            if (!hole.declared && hole != this && hole.chooseButton.GetComponentInChildren<Text>().text != string.Empty)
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

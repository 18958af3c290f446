/*
 * Fires the shot for the Player this client owns, either on a direct LaunchBall call or at the end
 * of a drag. Drag arms the button while mouse button 0 is held. Update then launches on the first
 * frame the button is up.
 */
using UnityEngine;

public class LaunchButton : MonoBehaviour
{
    private bool dragging;

    public void LaunchBall()
    {
        foreach (Player player in FindObjectsOfType<Player>())
        {
            if (player.GetComponent<PhotonView>().isMine)
            {
                player.LaunchBall();

                return;
            }
        }
    }

    private void Update()
    {
        if (Input.GetMouseButton(0))
        {
            // While the button is held, the drag stays armed and nothing fires.
            return;
        }

        if (dragging)
        {
            Launch();
        }
    }

    public void Drag()
    {
        if (Input.GetMouseButton(0))
        {
            dragging = true;
        }
    }

    public void Launch()
    {
        LaunchBall();
        // Clearing the flag after the launch keeps the shot from repeating on later frames.
        dragging = false;
    }
}

/*
 * Same drag-and-release launch as the networked button, but it fires for the PlayerAI flagged as
 * local. The first local match takes the shot.
 */
using UnityEngine;

public class LaunchButtonAI : MonoBehaviour
{
    private bool dragging;

    public void LaunchBall()
    {
        foreach (PlayerAI player in FindObjectsOfType<PlayerAI>())
        {
            if (player.isLocal)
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
            return;
        }

        if (dragging)
        {
            Launch();
        }
    }

    public void Drag()
    {
        // Only arms the drag if button 0 is down at that moment; a Drag call without a press does
        // nothing.
        if (Input.GetMouseButton(0))
        {
            dragging = true;
        }
    }

    public void Launch()
    {
        LaunchBall();
        dragging = false;
    }
}

/*
 * Keeps the scored-ball count for one player's ball panel in the networked game and sets the kind
 * shown on both players' panels. MakeBallsSolid and MakeBallsStripe choose which panel gets which
 * kind by comparing the player number. The *Only methods set every BallUITexture under a panel,
 * and each of those calls is sent as a buffered RPC.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallsUI : MonoBehaviour
{
    /// <summary>
    /// Changed by child BallUITexture RPC handlers, which add one when an icon shows and remove one
    /// when it hides, never going below zero.
    /// </summary>
    public int scoredBalls;
    public BallKind kind;
    public int player = 1;

    public void MakeBallsSolid()//forvisualpurposeonly
    {
        // Both start as the instance FindObjectOfType returns; each keeps that default if no panel
        // falls into its branch of the loop below.
        BallsUI targetBallsUI = FindObjectOfType<BallsUI>();
        BallsUI oppositeBallsUI = FindObjectOfType<BallsUI>();

        BallsUI[] ballsUIArray = FindObjectsOfType<BallsUI>();

        foreach (BallsUI ballUI in ballsUIArray)
        {
            // A panel with the same player number as this one gets this player's kind, and any
            // other panel gets the opposite kind.
            if (ballUI.player == player)
            {
                targetBallsUI = ballUI;
            }
            else
            {
                oppositeBallsUI = ballUI;
            }
        }

        // Player 1 calling this turns panel 1 solid and panel 2 striped.
        targetBallsUI.MakeBallsSolidOnly();
        oppositeBallsUI.MakeBallsStripeOnly();
    }

    public void MakeBallsSolidOnly()
    {
        // GetComponentsInChildren also finds a BallUITexture on this panel's own object, not only
        // on its children.
        BallUITexture[] ballUIArray = GetComponentsInChildren<BallUITexture>();

        foreach (BallUITexture ballUI in ballUIArray)
        {
            ballUI.SetSolidTexture();
        }
    }

    public void MakeBallsStripe()//forvisualpurposeonly
    {
        BallsUI targetBallsUI = FindObjectOfType<BallsUI>();
        BallsUI oppositeBallsUI = FindObjectOfType<BallsUI>();

        BallsUI[] ballsUIArray = FindObjectsOfType<BallsUI>();

        foreach (BallsUI ballUI in ballsUIArray)
        {
            if (ballUI.player == player)
            {
                targetBallsUI = ballUI;
            }
            else
            {
                oppositeBallsUI = ballUI;
            }
        }

        targetBallsUI.MakeBallsStripeOnly();
        oppositeBallsUI.MakeBallsSolidOnly();
    }

    public void MakeBallsStripeOnly()
    {
        BallUITexture[] ballUIArray = GetComponentsInChildren<BallUITexture>();

        foreach (BallUITexture ballUI in ballUIArray)
        {
            ballUI.SetStripeTexture();
        }
    }

    public void IncrementScoredBalls()
    {
        scoredBalls++;
    }

    /// <summary>
    /// Adds one, as IncrementScoredBalls does, but can be called by RPC through a PhotonView.
    /// </summary>
    [PunRPC]
    public void IncrementScoredBalls_RPC()
    {
        scoredBalls++;
    }
}

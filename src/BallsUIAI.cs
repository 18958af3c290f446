/*
 * Keeps the scored-ball count for one offline player panel and gives the two panels opposite ball
 * kinds. The player number tells this panel apart from the other one. The *Only methods set the
 * sprite and kind on every BallUITextureAI icon under a panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallsUIAI : MonoBehaviour
{
    public int scoredBalls;
    public int player = 1;

    public void MakeBallsSolid()//forvisualpurposeonly
    {
        // Both references start as the instance FindObjectOfType returns, so each keeps it if no
        // panel reaches its branch of the loop.
        BallsUIAI targetBallsUI = FindObjectOfType<BallsUIAI>();
        BallsUIAI oppositeBallsUI = FindObjectOfType<BallsUIAI>();

        BallsUIAI[] ballsUIArray = FindObjectsOfType<BallsUIAI>();

        foreach (BallsUIAI ballUI in ballsUIArray)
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

        // The panel with this player number becomes solid and every other panel becomes striped;
        // for example, player 2 calling this turns panel 2 solid.
        targetBallsUI.MakeBallsSolidOnly();
        oppositeBallsUI.MakeBallsStripeOnly();
    }

    public void MakeBallsSolidOnly()
    {
        BallUITextureAI[] ballUIArray = GetComponentsInChildren<BallUITextureAI>();

        foreach (BallUITextureAI ballUI in ballUIArray)
        {
            ballUI.SetSolidTexture();
        }
    }

    public void MakeBallsStripe()//forvisualpurposeonly
    {
        BallsUIAI targetBallsUI = FindObjectOfType<BallsUIAI>();
        BallsUIAI oppositeBallsUI = FindObjectOfType<BallsUIAI>();

        BallsUIAI[] ballsUIArray = FindObjectsOfType<BallsUIAI>();

        foreach (BallsUIAI ballUI in ballsUIArray)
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
        // The icons are changed directly on this client, with no network call.
        BallUITextureAI[] ballUIArray = GetComponentsInChildren<BallUITextureAI>();

        foreach (BallUITextureAI ballUI in ballUIArray)
        {
            ballUI.SetStripeTexture();
        }
    }

    public void IncrementScoredBalls()
    {
        scoredBalls++;
    }
}

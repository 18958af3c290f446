/*
 * Judges pocketed balls like the online shredder but on local state only, with no ownership check,
 * since both PlayerAI objects live on this client. White sets the shooter's foul. Black decides
 * the winner by the shooter's seven-ball count unless a hole declaration is pending. Other balls
 * go to ScoreBall, which hides the ball and on the first ball sets the shooter's row kind. It then
 * hands the kind choice to the person if they scored, or marks the kind as chosen if the computer
 * did. Finally it lights the matching images and sets scoredOwnBall.
 */
using UnityEngine;

// The trigger under the pockets in the game against the computer.
public class ShredderAI : MonoBehaviour
{
    public bool isFirstBallScored;

    void OnTriggerEnter(Collider collider)
    {
        BallAI ball = collider.GetComponent<BallAI>();
        PlayerAI shooter = null;
        PlayerAI opponent = null;

        foreach (PlayerAI player in FindObjectsOfType<PlayerAI>())
        {
            if (player.hasTurn)
            {
                shooter = player;
            }
            else
            {
                opponent = player;
            }
        }

        // Only a BallAI entering while some player has the turn is judged.
        if (!ball || !shooter)
        {
            return;
        }

        if (ball.ballColor == BallColor.white)
        {
            shooter.foul = true;
        }
        else if (ball.ballColor == BallColor.black)
        {
            if (!FindObjectOfType<GameManagerAI>().holeDeclaration)
            {
                // Seven is a full set of one kind, yellow to maroon.
                if (shooter.GetBallsUI().scoredBalls == 7)
                {
                    shooter.WinByBlackBallScore();
                }
                else
                {
                    opponent.WinByBlackBallScore();
                }
            }
        }
        else
        {
            ScoreBall(ball, shooter);
        }
    }

    void ScoreBall(BallAI ball, PlayerAI shooter)
    {
        KindMenuAI kindMenu = FindObjectOfType<KindMenuAI>();
        ball.gameObject.SetActive(false);

        if (!isFirstBallScored)
        {
            isFirstBallScored = true;

            if (ball.ballKind == BallKind.solid)
            {
                shooter.GetBallsUI().MakeBallsSolid();
            }
            else
            {
                shooter.GetBallsUI().MakeBallsStripe();
            }

            // The person gets the kind menu, while a first ball by the computer settles the choice
            // at once.
            if (shooter.isLocal)
            {
                kindMenu.choosing = true;
            }
            else
            {
                kindMenu.choseKind = true;
            }
        }

        foreach (BallUITextureAI texture in FindObjectsOfType<BallUITextureAI>())
        {
            if (texture.ballColor == ball.ballColor && texture.ballKind == ball.ballKind)
            {
                texture.EnableTexture();
            }
        }

        // Until a kind is chosen, any coloured ball counts as the shooter's own.
        if (ball.ballKind == shooter.GetBallKind() || !kindMenu.choseKind)
        {
            shooter.scoredOwnBall = true;
        }
    }
}

/*
 * Takes the Player with the turn as shooter and any other as opponent, and acts only on the client
 * whose PhotonView owns the shooter. A pocketed white sets the shooter's foul. Black calls
 * WinByBlackBallScore on the shooter if seven balls are scored and on the opponent otherwise, but
 * only while no hole declaration is pending. Any other ball goes to ScoreBall, which hides it,
 * fixes the shooter's row kind on the first ball of the game, lights that ball's images and marks
 * whether the shooter scored an own ball.
 */
using UnityEngine;

// The trigger under the pockets: judges each ball that falls in, on the shooter's client.
public class Shredder : MonoBehaviour
{
    public bool isFirstBallScored;

    void OnTriggerEnter(Collider collider)
    {
        Ball ball = collider.GetComponent<Ball>();
        Player shooter = null;
        Player opponent = null;

        // With no Player holding the turn, shooter stays null and the check below returns early.
        foreach (Player player in FindObjectsOfType<Player>())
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

        if (!ball || !shooter || !shooter.GetComponent<PhotonView>().isMine)
        {
            return;
        }

        if (ball.ballColor == BallColor.white)
        {
            shooter.foul = true;
        }
        else if (ball.ballColor == BallColor.black)
        {
            if (!FindObjectOfType<GameManager>().holeDeclaration)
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

    void ScoreBall(Ball ball, Player shooter)
    {
        KindMenu kindMenu = FindObjectOfType<KindMenu>();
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

            // The first ball opens the kind choice on all clients through a buffered RPC, so later
            // joiners get it too.
            kindMenu.GetComponent<PhotonView>().RPC("SetChoosing_RPC", PhotonTargets.AllBuffered, true);
        }

        foreach (BallUITexture texture in FindObjectsOfType<BallUITexture>())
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

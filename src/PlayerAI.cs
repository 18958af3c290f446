/*
 * Runs the shot and turn cycle of the game against the computer locally, without RPCs. A launch
 * sets shotRunning, Update waits until the force has been applied and all balls have stopped, and
 * EndShot gives the turn on, or keeps it after an own ball. When the computer gets the turn,
 * TakeTurn queues PlayComputerTurn after thinkingTime; that method picks a target ball, aims and
 * launches. A shot that ends before gameStarted is set hands no turn over.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// A player of the game against the computer: the person (isLocal) or the computer.
public class PlayerAI : MonoBehaviour
{
    public int id;
    /// <summary>
    /// Set for the person; when false, TakeTurn plays the turn automatically.
    /// </summary>
    public bool isLocal;
    public bool hasTurn;
    public bool shotRunning;
    public bool foul;
    public bool scoredOwnBall;
    public Text infoText;
    /// <summary>
    /// Seconds between the computer receiving the turn and its shot.
    /// </summary>
    public float thinkingTime = 1f;
    float shotTime;

    void Update()
    {
        // The shot's force moves the white ball only at the next physics step.
        if (shotRunning && Time.fixedTime > shotTime && BallsAtRest())
        {
            // The shotTime check waits for the physics step that applies the launch force; without
            // it, the still balls would end the shot in the same frame.
            EndShot();
        }
    }

    bool BallsAtRest()
    {
        foreach (BallAI ball in FindObjectsOfType<BallAI>())
        {
            if (ball.GetComponent<Rigidbody>().velocity.magnitude > 0.01f)
            {
                return false;
            }
        }

        return true;
    }

    void EndShot()
    {
        shotRunning = false;
        GameManagerAI gameManager = FindObjectOfType<GameManagerAI>();

        if (!gameManager.gameStarted)
        {
            return;
        }

        // A foul is checked first, so it outweighs an own ball scored in the same shot.
        if (foul)
        {
            gameManager.GiveNextTurn(true);
        }
        else if (scoredOwnBall)
        {
            TakeTurn();
        }
        else
        {
            gameManager.GiveNextTurn(false);
        }
    }

    public void LaunchBall()
    {
        if (!hasTurn || shotRunning)
        {
            return;
        }

        WhiteBallLauncherAI launcher = FindObjectOfType<WhiteBallLauncherAI>();
        // The force reaches the ball only at the next physics step.
        launcher.GetComponent<Rigidbody>().AddForce(launcher.GetAim() * launcher.force);

        foul = false;
        scoredOwnBall = false;
        shotTime = Time.time;
        shotRunning = true;
        FindObjectOfType<GameManagerAI>().RemoveAllLinesFromBalls();
    }

    // The computer aims at one of its own balls still on the table, then shoots.
    void PlayComputerTurn()
    {
        List<BallAI> targets = new List<BallAI>();
        // Until a kind is chosen, any coloured ball is a target.
        bool kindsOpen = !FindObjectOfType<KindMenuAI>().choseKind;
        bool sevenScored = GetBallsUI().scoredBalls == 7;
        BallKind kind = GetBallKind();

        foreach (BallAI ball in FindObjectsOfType<BallAI>())
        {
            // The black is a target only once seven own balls are scored. Any other ball qualifies
            // if it is not white and, once kinds are chosen, matches this player's kind. Example:
            // with kinds chosen, this player on stripes and 3 scored, only the stripe balls found
            // are targets and the black is not.
            if (ball.ballColor == BallColor.black ? sevenScored : ball.ballColor != BallColor.white && (kindsOpen || ball.ballKind == kind))
            {
                targets.Add(ball);
            }
        }

        // With no target, the shot goes out with whatever aim the launcher already has.
        if (targets.Count > 0)
        {
            // The int Range leaves out max, so the index runs from 0 to Count - 1.
            FindObjectOfType<WhiteBallLauncherAI>().AimAt(targets[Random.Range(0, targets.Count)].transform.position);
        }

        LaunchBall();
    }

    public BallsUIAI GetBallsUI()
    {
        foreach (BallsUIAI ui in FindObjectsOfType<BallsUIAI>())
        {
            if (ui.player == id)
            {
                return ui;
            }
        }

        return null;
    }

    public BallKind GetBallKind()
    {
        return GetBallsUI().GetComponentInChildren<BallUITextureAI>().ballKind;
    }

    public void SetInfoUIText_Local(string text)
    {
        infoText.text = text;
    }

    public void TakeTurn()
    {
        hasTurn = true;

        if (!isLocal)
        {
            // Invoke finds the method by its name, so renaming PlayComputerTurn stops the computer
            // from shooting without any compile error.
            Invoke("PlayComputerTurn", thinkingTime);
        }
        else if (FindObjectOfType<GameManagerAI>().holeDeclaration && GetBallsUI().scoredBalls == 7)
        {
            foreach (HoleAI hole in FindObjectsOfType<HoleAI>())
            {
                hole.ActivateSelection();
            }
        }
    }

    public void RemoveTurn()
    {
        hasTurn = false;
    }

    public void TakeFreeBall()
    {
        WhiteBallLauncherAI whiteBall = FindObjectOfType<WhiteBallLauncherAI>();
        whiteBall.transform.position = whiteBall.GetComponent<BallAI>().initialPos;
        whiteBall.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    public void WinDeclaration()
    {
        Win("You won by declaration!");
    }

    public void WinByWrongHole()
    {
        Win("You won: black ball in the wrong hole!");
    }

    public void WinByBlackBallScore()
    {
        Win("You won!");
    }

    void Win(string message)
    {
        GameManagerAI gameManager = FindObjectOfType<GameManagerAI>();

        // Only a win by the person adds coins, twice the wage.
        if (isLocal)
        {
            FindObjectOfType<Bank>().AddCoins(gameManager.wage * 2);
        }

        foreach (PlayerAI player in FindObjectsOfType<PlayerAI>())
        {
            player.SetInfoUIText_Local(player == this ? message : "You lost!");
        }

        gameManager.EndGame();
    }
}

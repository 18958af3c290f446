/*
 * Runs one networked player's shot and turn cycle. The owning client launches the white ball, and
 * Update waits until the shot's force has been applied and every ball has stopped. EndShot then
 * hands the turn on or keeps it. foul and scoredOwnBall are cleared at each launch and read when
 * the shot ends, and a foul takes precedence. Turn, id and win changes go through AllBuffered
 * RPCs, so every copy of this player agrees and clients that join later receive them too.
 */
using UnityEngine;

// The "Player" prefab, one per client in the room (with a PhotonView).
public class Player : MonoBehaviour
{
    /// <summary>
    /// Matches BallsUI.player and PlayerProperties.id, which is how this player's panels are found.
    /// </summary>
    public int id;
    public bool hasTurn;
    /// <summary>
    /// True from launch until EndShot, and blocks a second launch in between.
    /// </summary>
    public bool shotRunning;
    public bool foul;
    public bool scoredOwnBall;
    /// <summary>
    /// Time.time at launch; Update compares it with Time.fixedTime.
    /// </summary>
    float shotTime;

    void Update()
    {
        // The shot's force moves the white ball only at the next physics step.
        if (shotRunning && Time.fixedTime > shotTime && GetComponent<PhotonView>().isMine && BallsAtRest())
        {
            // Only the owning client's copy ends the shot, so the turn is handed on once. For
            // example, after a launch at time 3.05 with the last physics step at 3.04, the check
            // waits for the step at 3.06 that moves the ball; without it, the still balls would
            // end the shot at once.
            EndShot();
        }
    }

    bool BallsAtRest()
    {
        foreach (Ball ball in FindObjectsOfType<Ball>())
        {
            // A ball counts as moving above 0.01 units per second; with no Ball found, the balls
            // count as at rest.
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

        if (foul)
        {
            // A foul is checked first, so it outweighs an own ball scored in the same shot.
            FindObjectOfType<GameManager>().GiveNextTurn(true);
        }
        else if (scoredOwnBall)
        {
            TakeTurn();
        }
        else
        {
            FindObjectOfType<GameManager>().GiveNextTurn(false);
        }
    }

    public void LaunchBall()
    {
        if (!GetComponent<PhotonView>().isMine || !hasTurn || shotRunning)
        {
            return;
        }

        // The 2D input maps onto the table plane: x stays x and y becomes z. An input of (0.6,
        // 0.8) with force 100 pushes (60, 0, 80).
        Vector3 aim = FindObjectOfType<CueController>().InputDirection;
        WhiteBallLauncher launcher = FindObjectOfType<WhiteBallLauncher>();
        launcher.GetComponent<Rigidbody>().AddForce(new Vector3(aim.x, 0, aim.y) * launcher.force);

        // Cleared before the shot, so EndShot judges only what this shot caused.
        foul = false;
        scoredOwnBall = false;
        shotTime = Time.time;
        shotRunning = true;
        FindObjectOfType<GameManager>().RemoveAllLinesFromBalls();
    }

    public BallsUI GetBallsUI()
    {
        foreach (BallsUI ui in FindObjectsOfType<BallsUI>())
        {
            // The first panel with this id is used; the result is null when none matches.
            if (ui.player == id)
            {
                return ui;
            }
        }

        return null;
    }

    public BallKind GetBallKind()
    {
        return GetBallsUI().GetComponentInChildren<BallUITexture>().ballKind;
    }

    public void SetInfoUIText_Local(string text)
    {
        foreach (PlayerProperties properties in FindObjectsOfType<PlayerProperties>())
        {
            if (properties.id == id)
            {
                // Local only, with no RPC, so only this client's panel text changes.
                properties.infoText.text = text;
            }
        }
    }

    public void SetId(int playerId)
    {
        GetComponent<PhotonView>().RPC("SetId_RPC", PhotonTargets.AllBuffered, playerId);
    }

    [PunRPC]
    public void SetId_RPC(int playerId)
    {
        id = playerId;
    }

    public void TakeTurn()
    {
        GetComponent<PhotonView>().RPC("TakeTurn_RPC", PhotonTargets.AllBuffered);
    }

    [PunRPC]
    public void TakeTurn_RPC()
    {
        hasTurn = true;

        // Hole selection opens only on the owning client, and only when hole declaration is on and
        // this player has scored 7 balls.
        if (GetComponent<PhotonView>().isMine && FindObjectOfType<GameManager>().holeDeclaration && GetBallsUI().scoredBalls == 7)
        {
            foreach (Hole hole in FindObjectsOfType<Hole>())
            {
                hole.ActivateSelection();
            }
        }
    }

    public void RemoveTurn()
    {
        GetComponent<PhotonView>().RPC("RemoveTurn_RPC", PhotonTargets.AllBuffered);
    }

    [PunRPC]
    public void RemoveTurn_RPC()
    {
        hasTurn = false;
    }

    public void TakeFreeBall()
    {
        GetComponent<PhotonView>().RPC("TakeFreeBall_RPC", PhotonTargets.AllBuffered);
    }

    [PunRPC]
    public void TakeFreeBall_RPC()
    {
        WhiteBallLauncher whiteBall = FindObjectOfType<WhiteBallLauncher>();
        // Runs on every client, so each one puts the white ball back at its starting position and
        // stops it.
        whiteBall.transform.position = whiteBall.GetComponent<Ball>().initialPos;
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
        GetComponent<PhotonView>().RPC("Win_RPC", PhotonTargets.AllBuffered, message);
        // EndGame runs only on the client that called Win; the others get just the RPC.
        FindObjectOfType<GameManager>().EndGame();
    }

    [PunRPC]
    public void Win_RPC(string message)
    {
        if (GetComponent<PhotonView>().isMine)
        {
            // Only the client that owns the winning player is paid, twice the wage.
            FindObjectOfType<Bank>().AddCoins(FindObjectOfType<GameManager>().wage * 2);
        }

        foreach (Player player in FindObjectsOfType<Player>())
        {
            player.SetInfoUIText_Local(player == this ? message : "You lost!");
        }
    }
}

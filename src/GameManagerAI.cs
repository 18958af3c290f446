/*
 * Runs a single-device match against the AI. It uses the same turn rotation as the networked
 * manager, without Photon. Setup takes the stake from the static wageAI, shows the doubled pot,
 * starts at once, and pays the entry immediately. Ending or leaving returns to the "AI Lobby"
 * scene. EndGame waits 3 seconds first; LeaveGame returns at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManagerAI : MonoBehaviour
{
    public Text wageUI;
    public bool isLeader;
    public bool gameStarted;
    public bool holeDeclaration;
    public int playerHasTurn;
    public int wage;
    public int wage1 = 100;
    public int wage2 = 500;
    public int wage3 = 1000;
    public int wage4 = 5000;
    public int wage5 = 20000;
    public int wage6 = 50000;
    /// <summary>
    /// Static, so a value set before this scene loads carries over into it. It defaults to 25.
    /// </summary>
    public static int wageAI = 25;
    private bool paidEntry;

    private void Start()
    {
        SetupWhenJoined();
        ChartboostAdManager.instance.ShowInterstitial();
    }

    private void SetupWhenJoined()
    {
        wage = wageAI;
        wageUI.text = (wage * 2).ToString();
        // Starting before paying means player 1 already holds the turn when the fee is taken.
        StartGame();
        PayTheEntry();

        // With the default wageAI of 25, neither branch stake matches, so hole declaration stays
        // off unless wageAI is set to 500 or 50000.
        if (wage == wage2 || wage == wage6)
        {
            holeDeclaration = true;
        }
    }

    public void StartGame()
    {
        gameStarted = true;
        GiveNextTurn(false);
    }

    public void EndGame()
    {
        gameStarted = false;
        LeaveGameDelayed();
    }

    private void PayTheEntry()
    {
        FindObjectOfType<Bank>().RemoveCoins(wage);
    }

    public void LeaveGameDelayed()
    {
        StartCoroutine(ReturnToLobby());
    }

    public IEnumerator ReturnToLobby()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("AI Lobby");
    }

    public void LeaveGame()
    {
        gameStarted = false;
        SceneManager.LoadScene("AI Lobby");
    }

    public void RemoveAllLinesFromBalls()
    {
        foreach (BallAI ball in FindObjectsOfType<BallAI>())
        {
            ball.RemoveLine();
        }
    }

    /// <summary>
    /// Same alternation as the network manager: 1 goes to 2, and anything else goes to 1. Here the
    /// turn owner is a plain field write, not an RPC.
    /// </summary>
    public void GiveNextTurn(bool freeBall)
    {
        foreach (PlayerAI player in FindObjectsOfType<PlayerAI>())
        {
            player.RemoveTurn();
        }

        if (playerHasTurn == 1)
        {
            GiveTurnToPlayer2(freeBall);
        }
        else
        {
            GiveTurnToPlayer1(freeBall);
        }
    }

    private void GiveTurnToPlayer1(bool freeBall)
    {
        SetPlayerHasTurn(1);

        foreach (PlayerAI player in FindObjectsOfType<PlayerAI>())
        {
            if (player.id == 1)
            {
                player.TakeTurn();

                if (freeBall)
                {
                    player.TakeFreeBall();
                }

                return;
            }
        }
    }

    private void GiveTurnToPlayer2(bool freeBall)
    {
        SetPlayerHasTurn(2);

        foreach (PlayerAI player in FindObjectsOfType<PlayerAI>())
        {
            if (player.id == 2)
            {
                player.TakeTurn();

                if (freeBall)
                {
                    player.TakeFreeBall();
                }

                return;
            }
        }
    }

    public void SetPlayerHasTurn(int playerId)
    {
        playerHasTurn = playerId;
    }
}

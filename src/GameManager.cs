/*
 * Runs one networked two-player match through Photon. On scene start it spawns the local player
 * and sets the stake from the joined lobby. It gives the first joiner id 1 and leadership. Update
 * starts the match once two Player objects exist and then takes the entry fee exactly once. Match
 * start, turn owner and disconnect go out as buffered RPCs, so every client and any later joiner
 * replays the same state. Turns alternate through GiveNextTurn, which clears every player's turn
 * and hands it to the other id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public Text wageUI;
    public bool isLeader;
    public bool holeDeclaration;
    public bool gameStarted;
    public int playerHasTurn;
    public int wage;
    public int wage1 = 100;
    public int wage2 = 500;
    public int wage3 = 1000;
    public int wage4 = 5000;
    public int wage5 = 20000;
    public int wage6 = 50000;
    private bool paidEntry;

    private void Start()
    {
        SetupWhenJoined();
    }

    private void SetupWhenJoined()
    {
        GameObject playerObj = PhotonNetwork.Instantiate("Player", Vector3.zero, Quaternion.identity, 0);

        // Maps the joined lobby to its stake. If the lobby matches none of the six, wage keeps its
        // serialized value.
        if (PhotonNetwork.lobby == NetworkManager.lobby1)
        {
            ChartboostAdManager.instance.ShowInterstitial();
            wage = wage1;
        }
        else if (PhotonNetwork.lobby == NetworkManager.lobby2)
        {
            wage = wage2;
        }
        else if (PhotonNetwork.lobby == NetworkManager.lobby3)
        {
            wage = wage3;
        }
        else if (PhotonNetwork.lobby == NetworkManager.lobby4)
        {
            wage = wage4;
        }
        else if (PhotonNetwork.lobby == NetworkManager.lobby5)
        {
            wage = wage5;
        }
        else if (PhotonNetwork.lobby == NetworkManager.lobby6)
        {
            wage = wage6;
        }
        
        // Shows the pot as both players' stakes together. For example, the 500 lobby displays
        // 1000.
        wageUI.text = (wage * 2).ToString();

        // The room count includes this client, so the first joiner sees 1 and becomes id 1 and
        // leader. The second sees 2. Any larger count assigns no id.
        if (PhotonNetwork.room.PlayerCount == 1)
        {
            playerObj.GetComponent<Player>().SetId(1);
            isLeader = true;
        }
        else if (PhotonNetwork.room.PlayerCount == 2)
        {
            playerObj.GetComponent<Player>().SetId(2);
        }

        foreach (PlayerProperties player in FindObjectsOfType<PlayerProperties>())
        {
            // Only the properties whose id equals the current count are named, which matches the
            // id just assigned above.
            if (player.id == PhotonNetwork.room.PlayerCount)
            {
                player.SetName();
            }
        }

        // Hole declaration applies only at the second and sixth stakes, 500 and 50000 by default.
        if (wage == wage2 || wage == wage6)
        {
            holeDeclaration = true;
        }
    }

    private void Update()
    {
        // Checked every frame until gameStarted turns true, so StartGame can be sent more than
        // once before the RPC comes back.
        if (FindObjectsOfType<Player>().Length == 2 && !gameStarted)
        {
            StartGame();
        }

        if (!paidEntry && gameStarted)
        {
            // Setting the latch before paying means the fee is removed once per scene, even though
            // Update keeps running.
            paidEntry = true;
            PayTheEntry();
        }
    }

    public void StartGame()
    {
        // AllBuffered also replays to clients that join later, so their gameStarted matches.
        GetComponent<PhotonView>().RPC("SetGameStarted_RPC", PhotonTargets.AllBuffered, true);
        GiveNextTurn(false);
    }

    public void EndGame()
    {
        gameStarted = false;
        GetComponent<PhotonView>().RPC("SetGameStarted_RPC", PhotonTargets.AllBuffered, false);
        KickAllPlayers();
    }

    private void PayTheEntry()
    {
        FindObjectOfType<Bank>().RemoveCoins(wage);
    }

    public void KickAllPlayers()
    {
        GetComponent<PhotonView>().RPC("Disconnect_RPC", PhotonTargets.AllBuffered);
    }

    [PunRPC]
    public void Disconnect_RPC()
    {
        PhotonNetwork.LeaveRoom();
        // Leaving the room first and then waiting 3 seconds gives the leave time to go through
        // before the lobby scene replaces this object.
        StartCoroutine(ReturnToLobby());
    }

    public IEnumerator ReturnToLobby()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("Lobby");
    }

    public void LeaveGame()
    {
        PhotonNetwork.LeaveRoom();
        SceneManager.LoadScene("Lobby");
    }

    public void RemoveAllLinesFromBalls()
    {
        foreach (Ball ball in FindObjectsOfType<Ball>())
        {
            ball.RemoveLine();
        }
    }

    [PunRPC]
    public void SetGameStarted_RPC(bool started)
    {
        gameStarted = started;
    }

    /// <summary>
    /// Any playerHasTurn other than 1 gives the turn to player 1. That includes the initial 0, so
    /// StartGame's first call always opens with player 1.
    /// </summary>
    public void GiveNextTurn(bool freeBall)
    {
        foreach (Player player in FindObjectsOfType<Player>())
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

        foreach (Player player in FindObjectsOfType<Player>())
        {
            if (player.id == 1)
            {
                player.TakeTurn();

                if (freeBall)
                {
                    player.TakeFreeBall();
                }

                // Returning after the first match hands the turn, and any free ball, to a single
                // object.
                return;
            }
        }
    }

    private void GiveTurnToPlayer2(bool freeBall)
    {
        SetPlayerHasTurn(2);

        foreach (Player player in FindObjectsOfType<Player>())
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
        // The turn owner is set only through the buffered RPC, so every client's playerHasTurn is
        // updated the same way.
        GetComponent<PhotonView>().RPC("SetPlayerHasTurn_RPC", PhotonTargets.AllBuffered, playerId);
    }

    [PunRPC]
    public void SetPlayerHasTurn_RPC(int playerId)
    {
        playerHasTurn = playerId;
    }
}

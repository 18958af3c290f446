/*
 * Connects on start under a random display name and lets the lobby buttons pick one of six
 * lobbies. It then tries any open room; when the random join fails, it creates a two-player room
 * in the current lobby. Once a room is joined it loads the Game scene. PhotonNetwork calls
 * OnPhotonRandomJoinFailed and OnJoinedRoom by name, which is how the join failure leads to room
 * creation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NetworkManager : MonoBehaviour
{
    public static TypedLobby lobby1 = new TypedLobby("lobby1", LobbyType.Default);
    public static TypedLobby lobby2 = new TypedLobby("lobby2", LobbyType.Default);
    public static TypedLobby lobby3 = new TypedLobby("lobby3", LobbyType.Default);
    public static TypedLobby lobby4 = new TypedLobby("lobby4", LobbyType.Default);
    public static TypedLobby lobby5 = new TypedLobby("lobby5", LobbyType.Default);
    public static TypedLobby lobby6 = new TypedLobby("lobby6", LobbyType.Default);

    void Start()
    {
        PhotonNetwork.ConnectUsingSettings("1.0");
        // The maximum of the int Random.Range is exclusive, so names run from "Player 1000" to
        // "Player 9999".
        PhotonNetwork.playerName = "Player " + Random.Range(1000, 10000);
    }

    public void JoinLobby1()
    {
        PhotonNetwork.JoinLobby(lobby1);
    }

    public void JoinLobby2()
    {
        PhotonNetwork.JoinLobby(lobby2);
    }

    public void JoinLobby3()
    {
        PhotonNetwork.JoinLobby(lobby3);
    }

    public void JoinLobby4()
    {
        PhotonNetwork.JoinLobby(lobby4);
    }

    public void JoinLobby5()
    {
        PhotonNetwork.JoinLobby(lobby5);
    }

    public void JoinLobby6()
    {
        PhotonNetwork.JoinLobby(lobby6);
    }

    public void JoinRandomRoom()
    {
        PhotonNetwork.JoinRandomRoom();
    }

    void OnPhotonRandomJoinFailed()
    {
        // A null room name leaves the naming to the server. PhotonNetwork.lobby is whichever lobby
        // was joined last.
        PhotonNetwork.CreateRoom(null, new RoomOptions() { MaxPlayers = 2 }, PhotonNetwork.lobby);
    }

    void OnJoinedRoom()
    {
        SceneManager.LoadScene("Game");
    }
}

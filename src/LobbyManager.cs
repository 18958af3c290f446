/*
 * Buttons for the six stake tables. Each checks the saved coin balance against the stake. If the
 * player can afford it, it joins the matching Photon lobby and then starts the loading screen,
 * which later joins a room. Otherwise it writes an error into the Text tagged "ErrorUI". The
 * stakes match the six default wages in GameManager, so the entry fee taken there equals the
 * balance checked here.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyManager : MonoBehaviour
{
    public void Play100()
    {
        // The comparison allows equality, so a balance of exactly 100 can enter.
        if (SavedData.GetCoins() >= 100)
        {
            // The lobby is joined before loading starts. Loading waits for the joined-lobby state
            // before joining a room.
            FindObjectOfType<NetworkManager>().JoinLobby1();
            FindObjectOfType<Loading>().StartLoading();
        }
        else
        {
            GameObject.FindGameObjectWithTag("ErrorUI").GetComponent<Text>().text = "Not enough money to play";
        }
    }

    public void Play500()
    {
        if (SavedData.GetCoins() >= 500)
        {
            FindObjectOfType<NetworkManager>().JoinLobby2();
            FindObjectOfType<Loading>().StartLoading();
        }
        else
        {
            GameObject.FindGameObjectWithTag("ErrorUI").GetComponent<Text>().text = "Not enough money to play";
        }
    }

    public void Play1000()
    {
        if (SavedData.GetCoins() >= 1000)
        {
            FindObjectOfType<NetworkManager>().JoinLobby3();
            FindObjectOfType<Loading>().StartLoading();
        }
        else
        {
            GameObject.FindGameObjectWithTag("ErrorUI").GetComponent<Text>().text = "Not enough money to play";
        }
    }

    public void Play5000()
    {
        if (SavedData.GetCoins() >= 5000)
        {
            FindObjectOfType<NetworkManager>().JoinLobby4();
            FindObjectOfType<Loading>().StartLoading();
        }
        else
        {
            GameObject.FindGameObjectWithTag("ErrorUI").GetComponent<Text>().text = "Not enough money to play";
        }
    }

    public void Play20000()
    {
        if (SavedData.GetCoins() >= 20000)
        {
            FindObjectOfType<NetworkManager>().JoinLobby5();
            FindObjectOfType<Loading>().StartLoading();
        }
        else
        {
            GameObject.FindGameObjectWithTag("ErrorUI").GetComponent<Text>().text = "Not enough money to play";
        }
    }

    public void Play50000()
    {
        if (SavedData.GetCoins() >= 50000)
        {
            // The 50000 table maps to the sixth lobby, which is one of the two stakes that turn on
            // hole declaration.
            FindObjectOfType<NetworkManager>().JoinLobby6();
            FindObjectOfType<Loading>().StartLoading();
        }
        else
        {
            GameObject.FindGameObjectWithTag("ErrorUI").GetComponent<Text>().text = "Not enough money to play";
        }
    }
}

/*
 * Runs preset quick-chat messages in an online match. Start shows only the chat button for the
 * local Player's seat. Sending a message is a buffered RPC, so both clients show the text in that
 * player's bubble. Each client then hides and clears the bubble after three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Chat : MonoBehaviour
{
    public RectTransform chatMenu1;
    public RectTransform chatMenu2;

    public Button chatButton1;
    public Button chatButton2;

    public Image chatDisplay1;
    public Image chatDisplay2;

    /// <summary>
    /// Message numbers 1 to 7 map to indexes 0 to 6, so WriteMessage3 sends "Nice Shot".
    /// </summary>
    string[] message = new string[] { "Hello!", "Good Luck", "Nice Shot", "Well Played", "Nice Try", "Hehe", "Thanks" };

    // Use this for initialization
    void Start()
    {
        chatButton1.gameObject.SetActive(false);
        chatButton2.gameObject.SetActive(false);

        DisableMenu1();
        DisableMenu2();

        chatDisplay1.gameObject.SetActive(false);
        chatDisplay2.gameObject.SetActive(false);

        // Player id 1 gets the first chat button, and any other id gets the second.
        Player[] players = FindObjectsOfType<Player>();

        foreach (Player player in players)
        {
            if (player.GetComponent<PhotonView>().isMine)
            {
                if (player.id == 1)
                {
                    EnablePlayer1Chat();
                }
                else
                {
                    EnablePlayer2Chat();
                }
            }
        }
    }

    public void EnablePlayer1Chat()
    {
        chatButton1.gameObject.SetActive(true);
    }

    public void EnablePlayer2Chat()
    {
        chatButton2.gameObject.SetActive(true);
    }

    public void EnableMenu1()
    {
        // Opening a menu hides that player's bubble first, so the two are not shown together.
        chatDisplay1.gameObject.SetActive(false);
        chatMenu1.gameObject.SetActive(true);
    }

    public void EnableMenu2()
    {
        chatDisplay2.gameObject.SetActive(false);
        chatMenu2.gameObject.SetActive(true);
    }

    public void DisableMenu1()
    {
        chatMenu1.gameObject.SetActive(false);
        chatDisplay1.gameObject.SetActive(false);
    }

    public void DisableMenu2()
    {
        chatMenu2.gameObject.SetActive(false);
        chatDisplay2.gameObject.SetActive(false);
    }

    public void WriteMessage(int player, int msgNum)
    {
        // Only the text is sent. A msgNum outside 1 to 7 throws here before any RPC is sent.
        GetComponent<PhotonView>().RPC("WriteMessage_RPC", PhotonTargets.AllBuffered, player, message[msgNum - 1]);
    }

    [PunRPC]
    public void WriteMessage_RPC(int player, string msg)
    {
        if (player == 1)
        {
            chatDisplay1.GetComponentInChildren<Text>().text = msg;
            chatDisplay1.gameObject.SetActive(true);
            chatMenu1.gameObject.SetActive(false);
        }
        else if (player == 2)
        {
            chatDisplay2.GetComponentInChildren<Text>().text = msg;
            chatDisplay2.gameObject.SetActive(true);
            chatMenu2.gameObject.SetActive(false);
        }

        // Each message starts its own timer, so an earlier timer can hide a newer message before
        // that message's three seconds are up.
        StartCoroutine(DeleteMessageAfterSeconds(player));
    }

    IEnumerator DeleteMessageAfterSeconds(int player)
    {
        // Any player number other than 1 clears the second bubble.
        yield return new WaitForSeconds(3f);

        if (player == 1)
        {
            chatDisplay1.gameObject.SetActive(false);
            chatDisplay1.GetComponentInChildren<Text>().text = string.Empty;
        }
        else
        {
            chatDisplay2.gameObject.SetActive(false);
            chatDisplay2.GetComponentInChildren<Text>().text = string.Empty;
        }
    }

    public void WriteMessage1(int player)
    {
        WriteMessage(player, 1);
    }

    public void WriteMessage2(int player)
    {
        WriteMessage(player, 2);
    }

    public void WriteMessage3(int player)
    {
        WriteMessage(player, 3);
    }

    public void WriteMessage4(int player)
    {
        WriteMessage(player, 4);
    }

    public void WriteMessage5(int player)
    {
        WriteMessage(player, 5);
    }

    public void WriteMessage6(int player)
    {
        WriteMessage(player, 6);
    }

    public void WriteMessage7(int player)
    {
        WriteMessage(player, 7);
    }

}

/*
 * Shows one ball icon in a player's networked scoreboard and keeps its state the same on every
 * client. Each public method sends a PhotonView RPC to AllBuffered, so each client, the sender
 * included, runs the matching _RPC method. Players who join later also receive those buffered
 * calls. The _RPC methods change the Image, the scored flag and the parent BallsUI count.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallUITexture : MonoBehaviour
{
    public Sprite solid;
    public Sprite stripe;

    public BallColor ballColor;
    public BallKind ballKind;

    public bool scored = false;

    // Use this for initialization
    void Start()
    {
        // Each icon sends a buffered hide RPC when it starts, so icons begin hidden on every
        // client.
        DisableTexture();
    }

    public void EnableTexture()
    {
        // Buffered calls add up, so a player who joins later sees every hide and show in the order
        // they were sent.
        GetComponent<PhotonView>().RPC("EnableTexture_RPC", PhotonTargets.AllBuffered);
    }

    [PunRPC]
    public void EnableTexture_RPC()
    {
        GetComponent<Image>().enabled = true;
        scored = true;
        // The count lives on the nearest BallsUI above the icon, so the icon must sit under one.
        GetComponentInParent<BallsUI>().IncrementScoredBalls();
    }

    public void DisableTexture()
    {
        GetComponent<PhotonView>().RPC("DisableTexture_RPC", PhotonTargets.AllBuffered);
    }

    [PunRPC]
    public void DisableTexture_RPC()
    {
        GetComponent<Image>().enabled = false;
        scored = false;
        // The count never drops below zero: with scoredBalls at 0, hiding an icon leaves it at 0.
        if (GetComponentInParent<BallsUI>().scoredBalls > 0)
        {
            GetComponentInParent<BallsUI>().scoredBalls--;
        }        
    }

    public void SetSolidTexture()
    {
        GetComponent<PhotonView>().RPC("SetSolidTexture_RPC", PhotonTargets.AllBuffered);
    }

    [PunRPC]
    public void SetSolidTexture_RPC()
    {
        GetComponent<Image>().sprite = solid;
        ballKind = BallKind.solid;
    }

    public void SetStripeTexture()
    {
        GetComponent<PhotonView>().RPC("SetStripeTexture_RPC", PhotonTargets.AllBuffered);
    }

    [PunRPC]
    public void SetStripeTexture_RPC()
    {
        GetComponent<Image>().sprite = stripe;
        ballKind = BallKind.stripe;
    }
}

/*
 * Shows one ball icon in the offline scoreboard. Scored state, sprite and kind change directly on
 * this client, and the parent BallsUIAI count is kept in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class BallUITextureAI : MonoBehaviour
{
    public Sprite solid;
    public Sprite stripe;

    public BallColor ballColor;
    public BallKind ballKind;

    public bool scored = false;

    // Use this for initialization
    void Start()
    {
        DisableTexture();
    }

    public void EnableTexture()
    {
        GetComponent<Image>().enabled = true;
        scored = true;
        // Showing an icon adds one to the parent BallsUIAI count, so an icon must sit under one.
        GetComponentInParent<BallsUIAI>().IncrementScoredBalls();
    }

    public void DisableTexture()
    {
        GetComponent<Image>().enabled = false;
        scored = false;
        // Hiding the icon takes one off the parent's count, but only while that count is above
        // zero.
        if (GetComponentInParent<BallsUIAI>().scoredBalls > 0)
        {
            GetComponentInParent<BallsUIAI>().scoredBalls--;
        }
    }

    public void SetSolidTexture()
    {
        GetComponent<Image>().sprite = solid;
        ballKind = BallKind.solid;
    }

    public void SetStripeTexture()
    {
        GetComponent<Image>().sprite = stripe;
        ballKind = BallKind.stripe;
    }
}

/*
 * Lets the local player pick solids or stripes in a networked match. If the pick differs from the
 * kind the local player already holds, InverseKinds swaps the two players' kinds. The choice flags
 * then go out as buffered RPCs, so both clients agree the choice is made. DisplayMessage writes
 * the "You are ..." texts once per instance. InverseKinds rebuilds the scored-ball panels: it
 * swaps every texture between solid and stripe and moves each player's first scored color to the
 * other player's panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class KindMenu : MonoBehaviour
{
    public Button solidButton;
    public Button stripeButton;
    public bool choseKind;
    public bool choosing;
    bool messageDisplayed;

    [PunRPC]
    public void SetChoseKind_RPC(bool chose)
    {
        choseKind = chose;
    }

    [PunRPC]
    public void SetChoosing_RPC(bool isChoosing)
    {
        choosing = isChoosing;
    }

    public void ChooseSolid()
    {
        // Starts as solid. If no locally owned Player is found, picking solid changes nothing and
        // picking stripes swaps.
        BallKind kind = BallKind.solid;

        foreach (Player player in FindObjectsOfType<Player>())
        {
            if (player.GetComponent<PhotonView>().isMine)
            {
                kind = player.GetBallKind();
            }
        }

        if (kind != BallKind.solid)
        {
            InverseKinds();
        }

        // The choice flags go to all clients, including this one, and are replayed to anyone
        // joining later.
        GetComponent<PhotonView>().RPC("SetChoseKind_RPC", PhotonTargets.AllBuffered, true);
        GetComponent<PhotonView>().RPC("SetChoosing_RPC", PhotonTargets.AllBuffered, false);
        DisplayMessage();
    }

    public void ChooseStripes()
    {
        BallKind kind = BallKind.solid;

        foreach (Player player in FindObjectsOfType<Player>())
        {
            if (player.GetComponent<PhotonView>().isMine)
            {
                kind = player.GetBallKind();
            }
        }

        if (kind != BallKind.stripe)
        {
            InverseKinds();
        }

        GetComponent<PhotonView>().RPC("SetChoseKind_RPC", PhotonTargets.AllBuffered, true);
        GetComponent<PhotonView>().RPC("SetChoosing_RPC", PhotonTargets.AllBuffered, false);
        DisplayMessage();
    }

    public void DisplayMessage()
    {
        // The messageDisplayed latch means a second pick on this instance does not rewrite the
        // texts.
        if (!messageDisplayed)
        {
            Player player = FindObjectOfType<Player>();
            Player opponent = FindObjectOfType<Player>();

            foreach (Player p in FindObjectsOfType<Player>())
            {
                if (p.GetComponent<PhotonView>().isMine)
                {
                    player = p;
                }
                else
                {
                    opponent = p;
                }
            }

            foreach (Player p in FindObjectsOfType<Player>())
            {
                if (p.GetComponent<PhotonView>().isMine)
                {
                    // Both texts are set on this client from the local player's kind, and the
                    // opponent gets the opposite kind.
                    if (p.GetBallKind() == BallKind.solid)
                    {
                        player.SetInfoUIText_Local("You are Solid!");
                        opponent.SetInfoUIText_Local("You are Stripes!");
                    }
                    else
                    {
                        player.SetInfoUIText_Local("You are Stripes!");
                        opponent.SetInfoUIText_Local("You are Solid!");
                    }
                }
            }

            messageDisplayed = true;
        }
    }

    void InverseKinds()
    {
        // Blue is the fallback when a panel has no scored texture.
        BallColor colorP1 = BallColor.blue;
        BallColor colorP2 = BallColor.blue;

        foreach (BallsUI ui in FindObjectsOfType<BallsUI>())
        {
            if (ui.player == 1)
            {
                foreach (BallUITexture texture in ui.GetComponentsInChildren<BallUITexture>())
                {
                    if (texture.scored)
                    {
                        colorP1 = texture.ballColor;
                        Debug.Log("Player 1 Color: " + colorP1);
                        // The break keeps the first scored texture in panel order.
                        break;
                    }
                }
            }
            else if (ui.player == 2)
            {
                foreach (BallUITexture texture in ui.GetComponentsInChildren<BallUITexture>())
                {
                    if (texture.scored)
                    {
                        colorP2 = texture.ballColor;
                        Debug.Log("Player 2 Color: " + colorP2);
                        break;
                    }
                }
            }
        }

        // Every texture is cleared before the swap, so only the two enabled below stay visible.
        foreach (BallUITexture texture in FindObjectsOfType<BallUITexture>())
        {
            texture.DisableTexture();
        }

        foreach (BallUITexture texture in FindObjectsOfType<BallUITexture>())
        {
            if (texture.ballKind == BallKind.solid)
            {
                texture.SetStripeTexture();
            }
            else if (texture.ballKind == BallKind.stripe)
            {
                texture.SetSolidTexture();
            }
        }

        // The remembered colors cross over. Player 2's first scored color is re-enabled in player
        // 1's panel, and player 1's in player 2's panel. For example, if player 1's panel had a
        // scored blue, player 2's blue texture is enabled. In each panel only the first texture of
        // that color is turned back on.
        foreach (BallsUI ui in FindObjectsOfType<BallsUI>())
        {
            if (ui.player == 1)
            {
                foreach (BallUITexture tex in ui.GetComponentsInChildren<BallUITexture>())
                {
                    if (tex.ballColor == colorP2)
                    {
                        tex.EnableTexture();

                        break;
                    }
                }
            }
            else if (ui.player == 2)
            {
                foreach (BallUITexture tex in ui.GetComponentsInChildren<BallUITexture>())
                {
                    if (tex.ballColor == colorP1)
                    {
                        tex.EnableTexture();

                        break;
                    }
                }
            }
        }
    }
}

/*
 * Offline version of the kind picker for matches against the AI. It swaps kinds when the local
 * player's pick differs from the kind they already hold, sets the choice flags directly, and shows
 * a single message to the local player. InverseKinds rebuilds the scored panels the same way as
 * the networked picker, with one difference: it keeps the last scored texture per panel, not the
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class KindMenuAI : MonoBehaviour
{
    public bool choseKind;
    public bool choosing;
    bool messageDisplayed;

    public void ChooseSolid()
    {
        // Starts as solid. With no local PlayerAI, picking solid does nothing and picking stripes
        // swaps.
        BallKind kind = BallKind.solid;

        foreach (PlayerAI player in FindObjectsOfType<PlayerAI>())
        {
            if (player.isLocal)
            {
                kind = player.GetBallKind();
            }
        }

        if (kind != BallKind.solid)
        {
            InverseKinds();
        }

        // These are plain field writes, since there is no second client to tell.
        choseKind = true;
        choosing = false;
        DisplayMessage();
    }

    public void ChooseStripes()
    {
        BallKind kind = BallKind.solid;

        foreach (PlayerAI player in FindObjectsOfType<PlayerAI>())
        {
            if (player.isLocal)
            {
                kind = player.GetBallKind();
            }
        }

        if (kind != BallKind.stripe)
        {
            InverseKinds();
        }

        choseKind = true;
        choosing = false;
        DisplayMessage();
    }

    public void DisplayMessage()
    {
        // Latched so a second pick on this instance does not change the message.
        if (!messageDisplayed)
        {
            foreach (PlayerAI p in FindObjectsOfType<PlayerAI>())
            {
                if (p.isLocal)
                {
                    // Only the local player gets a text; the AI opponent's info UI is left alone.
                    if (p.GetBallKind() == BallKind.solid)
                    {
                        p.SetInfoUIText_Local("You are Solid!");
                    }
                    else
                    {
                        p.SetInfoUIText_Local("You are Stripes!");
                    }
                }
            }

            messageDisplayed = true;
        }
    }

    void InverseKinds()
    {
        // Blue is the fallback when a panel has nothing scored.
        BallColor colorP1 = BallColor.blue;
        BallColor colorP2 = BallColor.blue;

        foreach (BallsUIAI ui in FindObjectsOfType<BallsUIAI>())
        {
            if (ui.player == 1)
            {
                foreach (BallUITextureAI texture in ui.GetComponentsInChildren<BallUITextureAI>())
                {
                    // There is no break, so the loop keeps going and the color stored is the last
                    // scored texture in the panel.
                    if (texture.scored)
                    {
                        colorP1 = texture.ballColor;
                        Debug.Log("Player 1 Color: " + colorP1);
                    }
                }
            }
            else if (ui.player == 2)
            {
                foreach (BallUITextureAI texture in ui.GetComponentsInChildren<BallUITextureAI>())
                {
                    if (texture.scored)
                    {
                        colorP2 = texture.ballColor;
                        Debug.Log("Player 2 Color: " + colorP2);
                    }
                }
            }
        }

        // All textures are cleared so that only the two enabled at the end show.
        foreach (BallUITextureAI texture in FindObjectsOfType<BallUITextureAI>())
        {
            texture.DisableTexture();
        }

        // Solid textures become stripe and stripe become solid. Textures of any other kind are
        // left as they are.
        foreach (BallUITextureAI texture in FindObjectsOfType<BallUITextureAI>())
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

        // Each player's remembered color is re-enabled in the other player's panel, one texture
        // per panel.
        foreach (BallsUIAI ui in FindObjectsOfType<BallsUIAI>())
        {
            if (ui.player == 1)
            {
                foreach (BallUITextureAI tex in ui.GetComponentsInChildren<BallUITextureAI>())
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
                foreach (BallUITextureAI tex in ui.GetComponentsInChildren<BallUITextureAI>())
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

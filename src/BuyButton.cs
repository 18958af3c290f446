/*
 * Drives one cue's shop button, with cueId choosing which of the three saved cue statuses it uses.
 * SyncState runs every frame and sets the sprite and label from that status: 1 is "Buy", 2 is
 * "Choose" and 3 is "In Use". A press is handled by the current label text. Buying pays the price
 * through Bank and moves the cue to status 2. Choosing sets it to 3 and moves any other cue that
 * was at 3 back to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyButton : MonoBehaviour
{
    public Sprite green;
    public Sprite aqua;
    public Sprite blue;

    public Text cuePriceUI;
    public int cueId;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        SyncState();
    }

    /// <summary>
    /// A status other than 1, 2 or 3 leaves the sprite and label as they were.
    /// </summary>
    void SyncState()
    {
        // Each block does the same thing for a different saved cue status; a cueId other than 1, 2
        // or 3 does nothing.
        if (cueId == 1)
        {
            if (SavedData.GetCue_1_Status() == 1)
            {
                GetComponent<Image>().sprite = green;
                GetComponentInChildren<Text>().text = "Buy";
            }
            else if (SavedData.GetCue_1_Status() == 2)
            {
                GetComponent<Image>().sprite = aqua;
                GetComponentInChildren<Text>().text = "Choose";
            }
            else if (SavedData.GetCue_1_Status() == 3)
            {
                GetComponent<Image>().sprite = blue;
                GetComponentInChildren<Text>().text = "In Use";
            }
        }
        else if (cueId == 2)
        {
            if (SavedData.GetCue_2_Status() == 1)
            {
                GetComponent<Image>().sprite = green;
                GetComponentInChildren<Text>().text = "Buy";
            }
            else if (SavedData.GetCue_2_Status() == 2)
            {
                GetComponent<Image>().sprite = aqua;
                GetComponentInChildren<Text>().text = "Choose";
            }
            else if (SavedData.GetCue_2_Status() == 3)
            {
                GetComponent<Image>().sprite = blue;
                GetComponentInChildren<Text>().text = "In Use";
            }
        }
        else if (cueId == 3)
        {
            if (SavedData.GetCue_3_Status() == 1)
            {
                GetComponent<Image>().sprite = green;
                GetComponentInChildren<Text>().text = "Buy";
            }
            else if (SavedData.GetCue_3_Status() == 2)
            {
                GetComponent<Image>().sprite = aqua;
                GetComponentInChildren<Text>().text = "Choose";
            }
            else if (SavedData.GetCue_3_Status() == 3)
            {
                GetComponent<Image>().sprite = blue;
                GetComponentInChildren<Text>().text = "In Use";
            }
        }
    }

    /// <summary>
    /// The press depends on the label that SyncState last wrote. "In Use" matches no branch, so
    /// pressing the cue in use does nothing.
    /// </summary>
    public void OnButtonPressed()
    {
        if (cueId == 1)
        {
            if (GetComponentInChildren<Text>().text == "Buy")
            {
                // The price is read from the shown text, so int.Parse throws if that text is not a
                // plain integer.
                int cuePrice = int.Parse(cuePriceUI.text);

                // Having exactly the price is enough; for example, 5000 coins buys a 5000-coin cue
                // and leaves 0.
                if (SavedData.GetCoins() >= cuePrice)
                {
                    FindObjectOfType<Bank>().RemoveCoins(cuePrice);
                    SavedData.SaveCue_1_Status(2);
                }
            }
            else if (GetComponentInChildren<Text>().text == "Choose")
            {
                // Any other cue at status 3 drops back to 2, so only this cue stays "In Use".
                SavedData.SaveCue_1_Status(3);
                if (SavedData.GetCue_2_Status() == 3)
                {
                    SavedData.SaveCue_2_Status(2);
                }
                if (SavedData.GetCue_3_Status() == 3)
                {
                    SavedData.SaveCue_3_Status(2);
                }    
            }
        }
        else if (cueId == 2)
        {
            if (GetComponentInChildren<Text>().text == "Buy")
            {
                int cuePrice = int.Parse(cuePriceUI.text);

                if (SavedData.GetCoins() >= cuePrice)
                {
                    FindObjectOfType<Bank>().RemoveCoins(cuePrice);
                    SavedData.SaveCue_2_Status(2);
                }
            }
            else if (GetComponentInChildren<Text>().text == "Choose")
            {
                if (SavedData.GetCue_1_Status() == 3)
                {
                    SavedData.SaveCue_1_Status(2);
                }
                SavedData.SaveCue_2_Status(3);
                if (SavedData.GetCue_3_Status() == 3)
                {
                    SavedData.SaveCue_3_Status(2);
                }
            }
        }
        else if (cueId == 3)
        {
            if (GetComponentInChildren<Text>().text == "Buy")
            {
                int cuePrice = int.Parse(cuePriceUI.text);

                if (SavedData.GetCoins() >= cuePrice)
                {
                    FindObjectOfType<Bank>().RemoveCoins(cuePrice);
                    SavedData.SaveCue_3_Status(2);
                }
            }
            else if (GetComponentInChildren<Text>().text == "Choose")
            {
                if (SavedData.GetCue_1_Status() == 3)
                {
                    SavedData.SaveCue_1_Status(2);
                }
                if (SavedData.GetCue_2_Status() == 3)
                {
                    SavedData.SaveCue_2_Status(2);
                }
                SavedData.SaveCue_3_Status(3);
            }
        }
    }
}

/*
 * Sets this sprite to the cue marked in use (status 3) when the object starts.
 */
using UnityEngine;

public class Cue : MonoBehaviour
{
    public Sprite cue1;
    public Sprite cue2;
    public Sprite cue3;

    void Start()
    {
        SetupCueImage();
    }

    void SetupCueImage()
    {
        // Cues are checked in order 1, 2, 3 and the first at status 3 wins; if none is at 3, the
        // sprite stays unchanged.
        if (SavedData.GetCue_1_Status() == 3)
        {
            GetComponent<SpriteRenderer>().sprite = cue1;
        }
        else if (SavedData.GetCue_2_Status() == 3)
        {
            GetComponent<SpriteRenderer>().sprite = cue2;
        }
        else if (SavedData.GetCue_3_Status() == 3)
        {
            GetComponent<SpriteRenderer>().sprite = cue3;
        }
    }

}

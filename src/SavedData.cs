/*
 * Reads and writes the player's avatar index, coins, three cue statuses and last rewarded day,
 * each under its own PlayerPrefs key. A key never saved reads as 0, except for the cues: cue 1
 * reads as 3, in use, and cues 2 and 3 read as 1, to buy. Getters and setters pair up by key, so
 * changing a key string in only one of them loses the value.
 */
using UnityEngine;

// What the player keeps between games. Cue status: 1 to buy, 2 owned, 3 in use.
public static class SavedData
{
    public static int GetAvatar()
    {
        return PlayerPrefs.GetInt("Avatar");
    }

    public static void SaveAvatar(int value)
    {
        PlayerPrefs.SetInt("Avatar", value);
    }

    /// <summary>
    /// A player with nothing saved starts with 0 coins.
    /// </summary>
    public static int GetCoins()
    {
        return PlayerPrefs.GetInt("Coins");
    }

    public static void SaveCoins(int value)
    {
        PlayerPrefs.SetInt("Coins", value);
    }

    /// <summary>
    /// The defaults apply only until a status is saved under that key.
    /// </summary>
    public static int GetCue_1_Status()
    {
        return PlayerPrefs.GetInt("Cue1Status", 3);
    }

    public static void SaveCue_1_Status(int value)
    {
        PlayerPrefs.SetInt("Cue1Status", value);
    }

    public static int GetCue_2_Status()
    {
        return PlayerPrefs.GetInt("Cue2Status", 1);
    }

    public static void SaveCue_2_Status(int value)
    {
        PlayerPrefs.SetInt("Cue2Status", value);
    }

    public static int GetCue_3_Status()
    {
        return PlayerPrefs.GetInt("Cue3Status", 1);
    }

    public static void SaveCue_3_Status(int value)
    {
        PlayerPrefs.SetInt("Cue3Status", value);
    }

    public static int GetLastDayRewarded()
    {
        return PlayerPrefs.GetInt("LastDayRewarded");
    }

    public static void SaveLastDayRewarded(int value)
    {
        PlayerPrefs.SetInt("LastDayRewarded", value);
    }
}

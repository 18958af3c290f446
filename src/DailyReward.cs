/*
 * Gives a coin reward at most once per day of the month, shows a message for two seconds and then
 * hides it. The day of the reward is saved before the wait, so a second tap during the animation
 * is refused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyReward : MonoBehaviour
{
    public GameObject rewardGO;
    public Text rewardText;
    public Text errorUI;

    private int lastDay;

    public int coinReward = 50000;
    private float delayOfRewardAnimation = 2f;

    public void GetDailyReward()
    {
        lastDay = SavedData.GetLastDayRewarded();

        // Only the day of the month is compared: a reward saved on the 5th also blocks the 5th of
        // the next month, but the 6th is allowed.
        if (DateTime.Now.Day != lastDay)
        {
            StartCoroutine(GetReward());
        }
        else
        {
            errorUI.text = "You got daily reward today.";
        }
    }

    IEnumerator GetReward()
    {
        FindObjectOfType<Bank>().AddCoins(coinReward);

        rewardText.text = "You earned " + coinReward + " coins";
        rewardGO.SetActive(true);

        // Saving the day before the yield means a second call during the animation finds today's
        // day and shows the error.
        SavedData.SaveLastDayRewarded(DateTime.Now.Day);

        yield return new WaitForSeconds(delayOfRewardAnimation);

        rewardText.text = string.Empty;
        rewardGO.SetActive(false);
    }
}

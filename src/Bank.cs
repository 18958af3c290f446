/*
 * Adds coins to or takes coins from the saved balance through SavedData.
 */
using UnityEngine;

public class Bank : MonoBehaviour
{
    public void AddCoins(int coins)
    {
        SavedData.SaveCoins(SavedData.GetCoins() + coins);
    }

    public void RemoveCoins(int coins)
    {
        // No lower bound is applied here; BuyButton checks the balance before calling this.
        SavedData.SaveCoins(SavedData.GetCoins() - coins);
    }
}

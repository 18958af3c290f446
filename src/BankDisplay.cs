/*
 * Shows the saved coin balance in a UI Text and rereads it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BankDisplay : MonoBehaviour
{
    void Update()
    {
        GetComponent<Text>().text = SavedData.GetCoins().ToString();
    }
}

using UnityEngine;

public class ChartboostAdManager : MonoBehaviour
{
    void Start()
    {
    }

    public void ShowInterstitial()
    {
    }
}

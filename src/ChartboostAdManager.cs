/*
 * Keeps one ad manager across scene loads, with the most recently woken instance stored in the
 * static field.
 */
using UnityEngine;

public class ChartboostAdManager : MonoBehaviour
{
    public static ChartboostAdManager instance;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
    }

    public void ShowInterstitial()
    {
    }
}

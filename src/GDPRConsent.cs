/*
 * Decides at startup whether to show the consent menu or go straight on. It checks a saved "GDPR"
 * flag: the value 3 spawns the ads manager prefab and loads the next scene by build index. Any
 * other value shows the consent menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GDPRConsent : MonoBehaviour
{
    public GameObject adsManager;
    public GameObject gdprMenu;
    public bool resetAll;

    private void Start()
    {
        if (resetAll)
        {
            // Wiping every PlayerPrefs key clears the flag, so the consent menu appears again.
            PlayerPrefs.DeleteAll();
        }

        InitializationGDPR();
    }

    private void InitializationGDPR()
    {
        if (PlayerPrefs.GetInt("GDPR") == 3)
        {
            //Initialize ads
            Instantiate(adsManager);

            //Go to next scene
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        else
        {
            gdprMenu.SetActive(true);
        }
    }

    public void SetGdprConsentValue(int val)
    {
        PlayerPrefs.SetInt("GDPRConsent", val);
        // Writing the flag before rerunning the check sends this call down the ads-and-next-scene
        // branch.
        PlayerPrefs.SetInt("GDPR", 3);
        InitializationGDPR();
    }
}

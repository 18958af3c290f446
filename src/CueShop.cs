/*
 * Returns from the cue shop to the "Main" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CueShop : MonoBehaviour
{
    public void GoBackToLobby()
    {
        SceneManager.LoadScene("Main");
    }
}

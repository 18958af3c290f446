/*
 * Shows the saved avatar in the scene's avatar display, if one exists, and stores the player's
 * avatar choice before returning to the "Main" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AvatarManager : MonoBehaviour
{
    public Sprite[] avatars;

    void Start()
    {
        if (GameObject.FindGameObjectWithTag("Avatar Display") != null)
        {
            // The saved avatar number is used as an index into avatars, so it must fall within the
            // array set in the Inspector.
            GameObject.FindGameObjectWithTag("Avatar Display").GetComponent<Image>().sprite = avatars[SavedData.GetAvatar()];
        }
    }

    public Sprite GetAvatarByIndex(int index)
    {
        return avatars[index];
    }

    public void SelectAvatar(int index)
    {
        SavedData.SaveAvatar(index);

        LoadLobbyLevel();
    }

    void LoadLobbyLevel()
    {
        SceneManager.LoadScene("Main");
    }
}

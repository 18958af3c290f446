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
            GameObject.FindGameObjectWithTag("Avatar Display").GetComponent<Image>().sprite = avatars[SavedData.GetAvatar()];
        }
    }

    public Sprite GetAvatarByIndex(int index)
    {
        Sprite avatar = avatars[index];

        return avatar;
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

using UnityEngine;
using UnityEngine.UI;

// A player's panel in the game scene: name, avatar and info text.
public class PlayerProperties : MonoBehaviour
{
    public int id;
    public Text nameText;
    public Image avatarImage;
    public Text infoText;

    public void SetName()
    {
        GetComponent<PhotonView>().RPC("SetName_RPC", PhotonTargets.AllBuffered, PhotonNetwork.playerName, SavedData.GetAvatar());
    }

    [PunRPC]
    public void SetName_RPC(string playerName, int avatar)
    {
        nameText.text = playerName;
        avatarImage.sprite = FindObjectOfType<AvatarManager>().GetAvatarByIndex(avatar);
    }
}

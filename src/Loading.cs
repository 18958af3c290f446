/*
 * Drives the loading screen. It fills this object's Image over time and cycles random avatar
 * sprites. It asks the network manager to join a random room only once Photon reports the lobby is
 * joined and the bar is full.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public Canvas lobbyMenu;
    public Canvas loadingMenu;
    public bool startLoading;
    float loadingSpeed = 0.2f;
    public Sprite[] avatars;
    public Image AvatarImage;
    bool start;

    void Start()
    {
        start = true;
    }

    void Update()
    {
        if (startLoading)
        {
            // Fill grows by 0.2 per second, so it takes about 5 seconds to go from empty to full.
            // Image clamps it at 1, which lets the equality check below succeed.
            GetComponent<Image>().fillAmount += loadingSpeed * Time.deltaTime;


            // The start flag makes InvokeRepeating run only once, so avatar cycling is not stacked
            // every frame.
            if (start)
            {
                InvokeRepeating("ChangeAvatar", 0.0f, 0.2f);                
                start = false;
            }

            if (PhotonNetwork.connectionStateDetailed == ClientState.JoinedLobby && GetComponent<Image>().fillAmount == 1f)//If is connected to Photon Master Server, join room
            {
                FindObjectOfType<NetworkManager>().JoinRandomRoom();
                // Clearing startLoading stops the fill and ensures the join request is sent only
                // once.
                startLoading = false;
            }
        }
    }

    public void StartLoading()
    {
        lobbyMenu.enabled = false;
        loadingMenu.enabled = true;
        startLoading = true;
    }

    void ChangeAvatar()
    {
        // Random.Range with integers excludes the upper bound, so any index into the array can be
        // picked.
        AvatarImage.sprite= avatars[Random.Range(0, avatars.Length)];
    }
}

/*
 * Checks the menu scenes that come before a match: GDPR consent, avatar choice, the daily reward,
 * the cue shop, the table lobby and small scene helpers. Each test starts from Host.Boot or
 * cleared PlayerPrefs and advances time in 0.1 s frames, so waits are counted in frames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ConsentIsAskedOnceAndMakesTheAdsManager()
    {
        PlayerPrefs.DeleteAll();
        // Cleared so that the later check proves giving consent in this run creates the ads
        // manager.
        ChartboostAdManager.instance = null;
        Host.Load("GDPR");
        GDPRConsent consent = Object.FindObjectOfType<GDPRConsent>();
        Assert.True(consent.gdprMenu.activeSelf);

        consent.SetGdprConsentValue(1);
        Host.Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("GDPRConsent"));
        Assert.Equal(1, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.True(ChartboostAdManager.instance);

        // With consent already stored, the menu stays hidden and the next frame moves on to Main.
        Host.Load("GDPR");
        Assert.False(Object.FindObjectOfType<GDPRConsent>().gdprMenu.activeSelf);
        Host.Frames(1);
        Assert.Equal("Main", Host.Scene());
    }

    [Fact]
    public void ChosenAvatarIsSavedAndShown()
    {
        Host.Boot();
        Object.FindObjectOfType<AvatarManager>().SelectAvatar(2);
        Assert.Equal(2, SavedData.GetAvatar());
        Host.Frames(1);
        Assert.Equal("Main", Host.Scene());
        Assert.Same(Object.FindObjectOfType<AvatarManager>().avatars[2], Host.Find<Image>("Avatar Display").sprite);
    }

    [Fact]
    public void DailyRewardIsGivenOncePerDay()
    {
        Host.Boot();
        DailyReward reward = Object.FindObjectOfType<DailyReward>();
        reward.GetDailyReward();
        Host.Frames(1);
        Assert.Equal("50000", Host.Find<Text>("Coins").text);
        Assert.Equal("You earned 50000 coins", reward.rewardText.text);
        Assert.True(reward.rewardGO.activeSelf);
        // Twenty frames are two seconds, after which the reward message is hidden and emptied.
        Host.Frames(20);
        Assert.False(reward.rewardGO.activeSelf);
        Assert.Equal("", reward.rewardText.text);

        // A second claim on the same day adds nothing and shows the error text instead.
        reward.GetDailyReward();
        Host.Frames(1);
        Assert.Equal(50000, SavedData.GetCoins());
        Assert.Equal("You got daily reward today.", reward.errorUI.text);
    }

    [Fact]
    public void CuesAreBoughtWithEnoughCoinsAndChosen()
    {
        Host.Boot(6000);
        Host.Load("Cue Shop");
        BuyButton[] buttons = Object.FindObjectsOfType<BuyButton>().OrderBy(b => b.cueId).ToArray();
        System.Func<string[]> labels = () => buttons.Select(b => b.GetComponentInChildren<Text>().text).ToArray();
        Assert.Equal(new[] { "In Use", "Buy", "Buy" }, labels());

        // The second cue costs 5000, 6000 − 5000 = 1000; the third cannot be bought with 1000
        // left, so nothing changes.
        buttons[1].OnButtonPressed();
        Host.Frames(1);
        Assert.Equal(1000, SavedData.GetCoins());
        Assert.Equal(new[] { "In Use", "Choose", "Buy" }, labels());

        buttons[2].OnButtonPressed();
        Host.Frames(1);
        Assert.Equal(1000, SavedData.GetCoins());
        Assert.Equal(new[] { "In Use", "Choose", "Buy" }, labels());

        // Pressing an owned cue puts it in use, and reloading the shop shows its sprite on the
        // Cue.
        buttons[1].OnButtonPressed();
        Host.Frames(1);
        Assert.Equal(new[] { "Choose", "In Use", "Buy" }, labels());
        Object.FindObjectOfType<LevelManager>().LoadLevel("Cue Shop");
        Host.Frames(1);
        Cue cue = Object.FindObjectOfType<Cue>();
        Assert.Same(cue.cue2, cue.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void TablesNeedTheirWageAndLeadToAGame()
    {
        Host.Boot(50);
        Host.Load("Lobby");
        // With 50 coins the 100 table is refused and the client stays connected to the master
        // server instead of joining a room.
        Object.FindObjectOfType<LobbyManager>().Play100();
        Assert.Equal("Not enough money to play", Host.Find<Text>("ErrorUI").text);
        Assert.Equal(ClientState.ConnectedToMaster, PhotonNetwork.connectionStateDetailed);

        SavedData.SaveCoins(100);
        Object.FindObjectOfType<LobbyManager>().Play100();
        Assert.Same(NetworkManager.lobby1, PhotonNetwork.lobby);
        Assert.True(Object.FindObjectOfType<Loading>().loadingMenu.enabled);
        // Twelve half-second frames give the lobby and room joins time to reach the Game scene,
        // whose pot shows 2 × 100.
        Host.Frames(12, 0.5f);
        Assert.Equal("Game", Host.Scene());
        Assert.Equal(100, Object.FindObjectOfType<GameManager>().wage);
        Assert.Equal("200", Host.Find<Text>("Pot").text);

        Host.Boot(50000);
        GameManager game = Host.StartOnline(lobby => lobby.Play50000());
        Assert.Equal(50000, game.wage);
        // The 50000 table turns on hole declaration.
        Assert.True(game.holeDeclaration);
    }

    [Fact]
    public void SceneHelpersCountFramesKeepRotationAndChangeScenes()
    {
        Host.Boot();
        Text fps = new GameObject("Fps").AddComponent<Text>();
        fps.gameObject.AddComponent<FpsCounter>();
        GameObject table = new GameObject("Table");
        table.AddComponent<FixRotation>();
        // Ten frames of 0.1 s make one second, so the counter reads 10 fps.
        Host.Frames(10);
        Assert.Equal("10 fps", fps.text);

        // FixRotation brings the y angle back to 0 on the next frame.
        table.transform.eulerAngles = new Vector3(0, 90, 0);
        Host.Frames(1);
        Assert.Equal(0, table.transform.eulerAngles.y);

        Object.FindObjectOfType<LevelManager>().LoadLevel("Cue Shop");
        Host.Frames(1);
        Assert.Equal("Cue Shop", Host.Scene());
        Object.FindObjectOfType<CueShop>().GoBackToLobby();
        Host.Frames(1);
        Assert.Equal("Main", Host.Scene());
    }
}

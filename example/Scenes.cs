// The objects that each scene of the game holds, built in code as the Unity scene files
// would hold them (the scene files are not in this repository). Sprites and sounds are
// blank placeholders. The example and the tests both use it.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Every label in the case table of Build is also in the array set by Install, so no loaded scene
/// ends up empty.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Lists the six scene names and gives SceneManager the Build method to create a scene's
    /// objects by name. These names, the cases in Build and strings such as LoadScene("Game") must
    /// match exactly.
    /// </summary>
    public static void Install()
    {
        SceneManager.scenesInBuild = new[] { "GDPR", "Main", "Cue Shop", "Lobby", "Game", "AI Game" };
        SceneManager.buildScene = Build;
    }

    /// <summary>
    /// Calls the builder for one scene. A name that is not in the switch creates nothing and raises
    /// no error.
    /// </summary>
    static void Build(string scene)
    {
        switch (scene)
        {
            case "GDPR": Gdpr(); break;
            case "Main": MainMenu(); break;
            case "Cue Shop": CueShop(); break;
            case "Lobby": Lobby(); break;
            case "Game": Game(); break;
            case "AI Game": AiGame(); break;
        }
    }

    // The second client's Player as this client sees it: a copy that the other client owns.
    public static Player SecondClientPlayer()
    {
        // PhotonNetwork.Instantiate copies the "Player" prefab that Game() puts in PrefabCache, so
        // the Game scene must be built first or the dictionary lookup throws.
        // PhotonNetwork.LeaveRoom destroys the copy.
        GameObject player = PhotonNetwork.Instantiate("Player", Vector3.zero, Quaternion.identity, 0);
        // With isMine false, Shredder and WhiteBallLauncher skip this Player, since both act only
        // for a Player whose PhotonView is locally owned.
        player.GetComponent<PhotonView>().isMine = false;
        player.GetComponent<Player>().SetId(2);
        return player.GetComponent<Player>();
    }

    static void Gdpr()
    {
        GDPRConsent consent = New("GDPR").AddComponent<GDPRConsent>();
        // Prefab leaves the ads manager inactive, as an asset the consent component refers to
        // rather than a running object. The ad component is added after that.
        consent.adsManager = Prefab("Ads Manager");
        consent.adsManager.AddComponent<ChartboostAdManager>();
        consent.gdprMenu = New("GDPR Menu");
        consent.gdprMenu.SetActive(false);
    }

    static void MainMenu()
    {
        Menu();
        // Four avatar sprites, so avatar indexes 0 to 3 each have a sprite.
        New("Avatar Manager").AddComponent<AvatarManager>().avatars = Sprites(4);
        // No field holds this display. Its tag is the only handle on it.
        NewImage("Avatar Display").gameObject.tag = "Avatar Display";
        DailyReward dailyReward = New("Daily Reward").AddComponent<DailyReward>();
        dailyReward.rewardGO = New("Reward");
        dailyReward.rewardGO.SetActive(false);
        // The reward text is a child of the reward panel, so hiding the panel hides the text too.
        // The error text stays at the root.
        dailyReward.rewardText = NewText("Reward Text", dailyReward.rewardGO.transform);
        dailyReward.errorUI = NewText("Error");
    }

    static void CueShop()
    {
        Menu();
        New("Cue Shop").AddComponent<CueShop>();
        // The three buy buttons share this one set of colour sprites.
        Sprite[] colours = Sprites(3);
        string[] prices = { "0", "5000", "20000" };
        // Cue ids run 1 to 3, like the three cue statuses in SavedData. Cue i shows prices[i - 1],
        // so cue 2 shows 5000.
        for (int i = 1; i <= 3; i++)
        {
            BuyButton buyButton = NewButton("Cue " + i + " Button", "Buy").gameObject.AddComponent<BuyButton>();
            buyButton.cueId = i;
            buyButton.green = colours[0];
            buyButton.aqua = colours[1];
            buyButton.blue = colours[2];
            buyButton.cuePriceUI = NewText("Cue " + i + " Price");
            buyButton.cuePriceUI.text = prices[i - 1];
        }
        // The Cue's object gets a SpriteRenderer and one sprite per cue id, cue1 to cue3.
        Cue cue = New("Cue").AddComponent<Cue>();
        cue.gameObject.AddComponent<SpriteRenderer>();
        Sprite[] cues = Sprites(3);
        cue.cue1 = cues[0];
        cue.cue2 = cues[1];
        cue.cue3 = cues[2];
    }

    static void Lobby()
    {
        Menu();
        New("Network Manager").AddComponent<NetworkManager>();
        New("Lobby Manager").AddComponent<LobbyManager>();
        // Tagged rather than linked, like the avatar display in the main menu.
        NewText("ErrorUI").gameObject.tag = "ErrorUI";
        Image loadingBar = NewImage("Loading Bar");
        // The loading bar starts empty. Of the two canvases, only the lobby menu starts enabled.
        loadingBar.fillAmount = 0;
        Loading loading = loadingBar.gameObject.AddComponent<Loading>();
        loading.lobbyMenu = New("Lobby Menu").AddComponent<Canvas>();
        loading.loadingMenu = New("Loading Menu").AddComponent<Canvas>();
        loading.loadingMenu.enabled = false;
        loading.avatars = Sprites(4);
        loading.AvatarImage = NewImage("Opponent Avatar");
    }

    static void Game()
    {
        // The Player prefab is kept inactive and registered under "Player", the key
        // PhotonNetwork.Instantiate looks up. SecondClientPlayer makes its copies from it.
        GameObject player = Prefab("Player");
        player.AddComponent<PhotonView>();
        player.AddComponent<Player>();
        PhotonNetwork.PrefabCache["Player"] = player;

        New("Bank").AddComponent<Bank>();
        New("Avatar Manager").AddComponent<AvatarManager>().avatars = Sprites(4);
        GameObject gameManager = New("Game Manager");
        // Each object that sends RPCs carries a PhotonView on the same GameObject, because
        // PhotonView.RPC calls the named method only on components of its own GameObject.
        gameManager.AddComponent<PhotonView>();
        gameManager.AddComponent<GameManager>().wageUI = NewText("Pot");
        // Two panels with ids 1 and 2, each holding its name, avatar and info elements as
        // children.
        for (int id = 1; id <= 2; id++)
        {
            GameObject panel = New("Player " + id + " Panel");
            panel.AddComponent<PhotonView>();
            PlayerProperties properties = panel.AddComponent<PlayerProperties>();
            properties.id = id;
            properties.nameText = NewText("Name " + id, panel.transform);
            properties.avatarImage = NewImage("Avatar " + id, panel.transform);
            properties.infoText = NewText("Info " + id, panel.transform);
        }
        // false gives the table the online scripts, with PhotonViews where they are needed.
        Table(false);

        GameObject kindMenu = New("Kind Menu");
        kindMenu.AddComponent<PhotonView>();
        KindMenu kinds = kindMenu.AddComponent<KindMenu>();
        kinds.solidButton = NewButton("Solid Button", "Solid");
        kinds.stripeButton = NewButton("Stripes Button", "Stripes");

        GameObject chatObject = New("Chat");
        chatObject.AddComponent<PhotonView>();
        Chat chat = chatObject.AddComponent<Chat>();
        chat.chatMenu1 = (RectTransform)New("Chat Menu 1").transform;
        chat.chatMenu2 = (RectTransform)New("Chat Menu 2").transform;
        chat.chatButton1 = NewButton("Chat Button 1", "Chat");
        chat.chatButton2 = NewButton("Chat Button 2", "Chat");
        chat.chatDisplay1 = NewImage("Chat Display 1");
        chat.chatDisplay2 = NewImage("Chat Display 2");
        NewText("Chat Text 1", chat.chatDisplay1.transform);
        NewText("Chat Text 2", chat.chatDisplay2.transform);

        CueController cueController = New("Joystick Area").AddComponent<CueController>();
        cueController.jsContainer = NewImage("Joystick Container");
        // The joystick image sits inside a container sized 200 by 200.
        cueController.jsContainer.rectTransform.sizeDelta = new Vector2(200, 200);
        cueController.joystick = NewImage("Joystick", cueController.jsContainer.transform);
    }

    static void AiGame()
    {
        // No object in this scene has a PhotonView. The isLocal flag tells the person (id 1) from
        // the computer (id 2).
        New("Bank").AddComponent<Bank>();
        New("Game Manager").AddComponent<GameManagerAI>().wageUI = NewText("Pot");
        for (int id = 1; id <= 2; id++)
        {
            PlayerAI player = New(id == 1 ? "Person" : "Computer").AddComponent<PlayerAI>();
            player.id = id;
            player.isLocal = id == 1;
            // Info texts sit at the root, as this scene has no player panels.
            player.infoText = NewText("Info " + id);
        }
        Table(true);
        New("Kind Menu").AddComponent<KindMenuAI>();
    }

    // The pool table, the same in both games but for the scripts (online or against the computer).
    static void Table(bool ai)
    {
        // A trigger that the launchers move to the aim line's end through SetCircle.
        GameObject circle = New("White Ball Outline");
        circle.AddComponent<Collider>().isTrigger = true;
        // White starts alone at x = -2, left of the pack. Its LineRenderer draws the aim line,
        // 0.05 wide.
        GameObject whiteBall = NewBall(BallColor.white, BallKind.solid, new Vector3(-2, 0, 0), ai);
        whiteBall.name = "White Ball";
        whiteBall.GetComponent<LineRenderer>().startWidth = 0.05f;
        whiteBall.AddComponent<LineCollider>().isTrigger = true;
        if (ai)
        {
            whiteBall.AddComponent<WhiteBallLauncherAI>().circle = circle.transform;
        }
        else
        {
            whiteBall.AddComponent<WhiteBallLauncher>().circle = circle.transform;
        }

        // count runs 0 to 13 over the seven colours of each kind and lays the fourteen balls in
        // columns of five. x = 1 + 0.2 * (count / 5) with integer division, and z = 0.2 * (count %
        // 5). For example, stripe yellow has count 7, giving x = 1.2 and z = 0.4, and counts 10 to
        // 13 fill a last column of four at x = 1.4.
        int count = 0;
        foreach (BallKind kind in new[] { BallKind.solid, BallKind.stripe })
        {
            // This depends on yellow to maroon being contiguous in BallColor, which keeps white
            // and black out.
            for (BallColor color = BallColor.yellow; color <= BallColor.maroon; color++, count++)
            {
                NewBall(color, kind, new Vector3(1 + 0.2f * (count / 5), 0, 0.2f * (count % 5)), ai);
            }
        }
        // Black goes at (2, 0, 1), beyond the pack, and is renamed like the white ball.
        NewBall(BallColor.black, BallKind.solid, new Vector3(2, 0, 1), ai).name = "Black Ball";

        // Six holes, each a trigger with its own choose button. Online holes also get a
        // PhotonView.
        for (int id = 1; id <= 6; id++)
        {
            GameObject hole = New("Hole " + id);
            hole.AddComponent<Collider>().isTrigger = true;
            Button chooseButton = NewButton("Choose Hole " + id, "Choose");
            if (ai)
            {
                HoleAI holeAI = hole.AddComponent<HoleAI>();
                holeAI.id = id;
                holeAI.chooseButton = chooseButton;
            }
            else
            {
                hole.AddComponent<PhotonView>();
                Hole online = hole.AddComponent<Hole>();
                online.id = id;
                online.chooseButton = chooseButton;
            }
        }

        // The shredder trigger and the launch button take the online or AI script, to match the
        // rest of the table.
        GameObject shredder = New("Shredder");
        shredder.AddComponent<Collider>().isTrigger = true;
        GameObject launchButton = New("Launch Button");
        if (ai)
        {
            shredder.AddComponent<ShredderAI>();
            launchButton.AddComponent<LaunchButtonAI>();
        }
        else
        {
            shredder.AddComponent<Shredder>();
            launchButton.AddComponent<LaunchButton>();
        }

        // Each player's row of scored balls: player 1 solid, player 2 stripes until a first ball is scored.
        Sprite solid = new Sprite(), stripe = new Sprite();
        for (int id = 1; id <= 2; id++)
        {
            // Each row holds seven images named by colour and id, such as "yellow 2".
            GameObject ballsUI = New("Balls UI " + id);
            if (ai)
            {
                ballsUI.AddComponent<BallsUIAI>().player = id;
            }
            else
            {
                ballsUI.AddComponent<BallsUI>().player = id;
            }
            BallKind kind = id == 1 ? BallKind.solid : BallKind.stripe;
            for (BallColor color = BallColor.yellow; color <= BallColor.maroon; color++)
            {
                GameObject texture = NewImage(color + " " + id, ballsUI.transform).gameObject;
                if (ai)
                {
                    BallUITextureAI textureAI = texture.AddComponent<BallUITextureAI>();
                    textureAI.ballColor = color;
                    textureAI.ballKind = kind;
                    // Every image in both rows refers to the same pair of solid and stripe
                    // sprites.
                    textureAI.solid = solid;
                    textureAI.stripe = stripe;
                }
                else
                {
                    texture.AddComponent<PhotonView>();
                    BallUITexture online = texture.AddComponent<BallUITexture>();
                    online.ballColor = color;
                    online.ballKind = kind;
                    online.solid = solid;
                    online.stripe = stripe;
                }
            }
        }
    }

    static GameObject NewBall(BallColor color, BallKind kind, Vector3 position, bool ai)
    {
        // The name joins colour and kind, as in "maroon stripe". White is built as "white solid"
        // and renamed by Table.
        GameObject ball = New(color + " " + kind);
        ball.transform.position = position;
        // Each ball is scaled to 0.1, the scale the launchers copy into the outline circle through
        // lossyScale.x.
        ball.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<Collider>();
        ball.AddComponent<AudioSource>();
        ball.AddComponent<LineRenderer>();
        // Only white goes without a warning sign child.
        if (color != BallColor.white)
        {
            New("Warning Sign", ball.transform).AddComponent<SpriteRenderer>();
        }
        if (ai)
        {
            BallAI ballAI = ball.AddComponent<BallAI>();
            ballAI.ballColor = color;
            ballAI.ballKind = kind;
            // Each ball gets its own collision clip.
            ballAI.collisionSound = new AudioClip();
        }
        else
        {
            Ball online = ball.AddComponent<Ball>();
            online.ballColor = color;
            online.ballKind = kind;
            online.collisionSound = new AudioClip();
        }
        return ball;
    }

    // Bank, coins display and scene changer, in every menu scene.
    static void Menu()
    {
        // Each menu scene builds its own Bank, coins display and LevelManager.
        New("Bank").AddComponent<Bank>();
        NewText("Coins").gameObject.AddComponent<BankDisplay>();
        New("Level Manager").AddComponent<LevelManager>();
    }

    // An asset that the scene refers to, not an object in it.
    static GameObject Prefab(string name)
    {
        // Inactive, so the asset itself takes no part in the running scene.
        GameObject prefab = New(name);
        prefab.SetActive(false);
        return prefab;
    }

    static GameObject New(string name, Transform parent = null)
    {
        GameObject gameObject = new GameObject(name);
        // A null parent leaves the object at the scene root.
        gameObject.transform.parent = parent;
        return gameObject;
    }

    static Text NewText(string name, Transform parent = null)
    {
        return New(name, parent).AddComponent<Text>();
    }

    static Image NewImage(string name, Transform parent = null)
    {
        return New(name, parent).AddComponent<Image>();
    }

    static Button NewButton(string name, string label)
    {
        // Buttons are never parented. The label is a child Text named after the button plus "
        // Label".
        GameObject button = New(name);
        button.AddComponent<Image>();
        NewText(name + " Label", button.transform).text = label;
        return button.AddComponent<Button>();
    }

    static Sprite[] Sprites(int count)
    {
        // Each slot gets a new, distinct Sprite. A count of 0 returns an empty array.
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = new Sprite();
        }
        return sprites;
    }
}

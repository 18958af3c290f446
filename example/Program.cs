// The start: plays the host's part (the engine's frames, the player's taps, the table's
// physics and the second online client) and walks the game as a player would, printing
// what the screen shows after each step.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Drives the game through its public methods and prints the state after each step, so the output
// reads as a step-by-step record. Frame counts and their time step decide when delayed work comes
// due, and Pot plays the part of balls reaching a pocket. shown keeps the last text printed under
// each Text object's name, so Show prints only what changed.
Dictionary<string, string> shown = new Dictionary<string, string>();

void Frames(int count, float deltaTime = 0.1f)
{
    for (int i = 0; i < count; i++)
    {
        Engine.RunFrame(deltaTime);
    }
}

T Find<T>() where T : Object
{
    return Object.FindObjectOfType<T>();
}

void Show(string step)
{
    // Runs one frame first, so Start, Update and due routines react to the step before anything is
    // read.
    Frames(1);
    // GameManager is asked first, then GameManagerAI; with neither alive, the turn part stays
    // empty.
    string turn = Find<GameManager>() ? " | turn: player " + Find<GameManager>().playerHasTurn
        : Find<GameManagerAI>() ? " | turn: player " + Find<GameManagerAI>().playerHasTurn : "";
    System.Console.WriteLine("> " + step);
    System.Console.WriteLine("  scene: " + SceneManager.GetActiveScene().name + " | coins: " + SavedData.GetCoins() + turn);
    foreach (Text text in Object.FindObjectsOfType<Text>())
    {
        // Empty texts and texts unchanged since their last print are skipped; two Text objects
        // with the same name share one entry.
        if (text.text != "" && (!shown.TryGetValue(text.name, out string before) || before != text.text))
        {
            System.Console.WriteLine("  " + text.name + ": " + text.text);
        }
        shown[text.name] = text.text;
    }
}

// The table's physics: the balls roll into the pockets' shredder, then all come to rest.
void Pot(Component shredder, params string[] balls)
{
    // One more frame lets a pending launch force turn into velocity before the balls are stopped.
    Frames(1);
    foreach (Collider ball in Object.FindObjectsOfType<Collider>())
    {
        if (System.Array.IndexOf(balls, ball.name) >= 0)
        {
            // Each listed collider is handed to the shredder's OnTriggerEnter, as if that ball had
            // entered the pocket.
            shredder.gameObject.SendMessage("OnTriggerEnter", ball);
        }
    }
    foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
    {
        // Stopping every body lets the players' BallsAtRest see a still table on the frame Show
        // runs next.
        body.velocity = Vector3.zero;
    }
}

Scenes.Install();
SceneManager.LoadScene(0);
Frames(1);
Show("first start: the GDPR menu is " + (Find<GDPRConsent>().gdprMenu.activeSelf ? "shown" : "hidden"));
Find<GDPRConsent>().SetGdprConsentValue(1);
Show("consent given");
Find<AvatarManager>().SelectAvatar(2);
Show("avatar 2 chosen");
System.Console.WriteLine("  avatar shown: " + System.Array.IndexOf(Find<AvatarManager>().avatars, GameObject.FindGameObjectWithTag("Avatar Display").GetComponent<Image>().sprite));
Find<DailyReward>().GetDailyReward();
Show("daily reward taken");
// 20 frames of 0.1 s move game time 2 s ahead before the reward is asked for again.
Frames(20);
Find<DailyReward>().GetDailyReward();
Show("daily reward taken again");
Find<LevelManager>().LoadLevel("Cue Shop");
Show("to the cue shop");
foreach (BuyButton button in Object.FindObjectsOfType<BuyButton>())
{
    if (button.cueId == 2)
    {
        button.OnButtonPressed();
        Show("cue 2 bought");
        button.OnButtonPressed();
        Show("cue 2 chosen");
    }
}
Find<CueShop>().GoBackToLobby();
Frames(1);
Find<LevelManager>().LoadLevel("Lobby");
Show("to the lobby");
Find<LobbyManager>().Play100();
Show("table 100 chosen: loading");
// 11 frames of 0.5 s give 5.5 s of game time, each frame running 25 physics steps of 0.02 s.
Frames(11, 0.5f);
Show("a room is made and the game loads");
Scenes.SecondClientPlayer();
Show("the second player joins");
Find<CueController>().OnDrag(new PointerEventData { position = new Vector2(200, 120) });
Frames(1);
System.Console.WriteLine("  aim line ends at " + Find<WhiteBallLauncher>().GetComponent<LineRenderer>().GetPosition(1));
Find<CueController>().OnPointerUp(new PointerEventData());
Frames(1);
// After one frame, the velocity is the launch force divided by the mass, added once.
System.Console.WriteLine("  white ball struck: velocity " + Find<WhiteBallLauncher>().GetComponent<Rigidbody>().velocity);
Pot(Find<Shredder>(), "yellow solid");
Show("the yellow solid falls in and the balls come to rest; kind menu open: " + Find<KindMenu>().choosing);
Find<GameManager>().LeaveGame();
Show("player 1 leaves the game");
Find<LevelManager>().LoadLevel("AI Game");
Show("to the game against the computer");
Input.axes["Horizontal"] = 1;
Frames(3);
Input.axes["Horizontal"] = 0;
Find<LaunchButtonAI>().Launch();
Pot(Find<ShredderAI>());
Show("the person turns the aim, shoots and pots nothing");
// These frames add 1.1 s of game time, more than the 1 s default thinkingTime, so a computer turn
// that PlayerAI.TakeTurn delays has come due before the printout.
Frames(11);
System.Console.WriteLine("  the computer aims and shoots: velocity " + Find<WhiteBallLauncherAI>().GetComponent<Rigidbody>().velocity);
Pot(Find<ShredderAI>());
Show("the computer pots nothing");

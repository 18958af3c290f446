using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// The engine and the Photon stand-in hold one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the host's part: frames, scene loads, physics events and the second online client.
static class Host
{
    /// <summary>
    /// Ten frames at the default 0.1 s make one second of game time.
    /// </summary>
    public static void Frames(int count, float deltaTime = 0.1f)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame(deltaTime);
        }
    }

    // Frames that come faster than the physics steps, so that none falls in them.
    public static void FramesBeforePhysics(int count)
    {
        // The normal step is put back afterwards, as later frames need it.
        float physicsStep = Time.fixedDeltaTime;
        Time.fixedDeltaTime = 1f;
        Frames(count);
        Time.fixedDeltaTime = physicsStep;
    }

    public static void Load(string scene)
    {
        // The load runs only at the start of the next frame, so one frame is run here before the
        // scene's objects can be found.
        Scenes.Install();
        SceneManager.LoadScene(scene);
        Frames(1);
    }

    public static string Scene()
    {
        return SceneManager.GetActiveScene().name;
    }

    // A first start on a new device: consent is given, which makes the ads manager.
    public static void Boot(int coins = 0)
    {
        // Clears every saved value, so the consent menu is asked again.
        PlayerPrefs.DeleteAll();
        Load("GDPR");
        Object.FindObjectOfType<GDPRConsent>().SetGdprConsentValue(1);
        Frames(1);
        SavedData.SaveCoins(coins);
    }

    // From the lobby to a started game: this client's table, then the second client's player.
    public static GameManager StartOnline(System.Action<LobbyManager> play)
    {
        Load("Lobby");
        play(Object.FindObjectOfType<LobbyManager>());
        // Waits up to 20 frames of 0.5 s, ten seconds, for the Game scene; it goes on either way.
        for (int i = 0; i < 20 && Scene() != "Game"; i++)
        {
            Frames(1, 0.5f);
        }
        Scenes.SecondClientPlayer();
        Frames(1);
        return Object.FindObjectOfType<GameManager>();
    }

    public static T Find<T>(string name) where T : Component
    {
        // First throws when no object of type T has this exact name.
        return Object.FindObjectsOfType<T>().First(c => c.name == name);
    }

    public static Player Online(int id)
    {
        return Object.FindObjectsOfType<Player>().First(p => p.id == id);
    }

    public static PlayerAI Ai(int id)
    {
        return Object.FindObjectsOfType<PlayerAI>().First(p => p.id == id);
    }

    public static string Info(int id)
    {
        return Find<UnityEngine.UI.Text>("Info " + id).text;
    }

    public static void Trigger(string target, string collider)
    {
        // The target gets OnTriggerEnter with the named object's collider, as when that object
        // enters it.
        Find<Transform>(target).gameObject.SendMessage("OnTriggerEnter", Find<Collider>(collider));
    }

    public static void Shoot()
    {
        // Online tables shoot through the cue's pointer-up; the AI table has a launch button
        // instead.
        if (Object.FindObjectOfType<CueController>())
        {
            Object.FindObjectOfType<CueController>().OnPointerUp(new PointerEventData());
        }
        else
        {
            Object.FindObjectOfType<LaunchButtonAI>().Launch();
        }
    }

    // The balls fall through the pockets into the shredder, then all come to rest.
    public static void Pot(params string[] balls)
    {
        foreach (string ball in balls)
        {
            // With no names only Rest runs: a shot that pots nothing.
            Trigger("Shredder", ball);
        }
        Rest();
    }

    public static void Rest()
    {
        Frames(1);
        // Zeroing every velocity between two frames lets the game see all balls stopped.
        foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>())
        {
            body.velocity = Vector3.zero;
        }
        Frames(1);
    }

    /// <summary>
    /// Potting all seven clears the solid row so the black can be played for the win.
    /// </summary>
    public static readonly string[] Solids = { "yellow solid", "blue solid", "red solid", "purple solid", "orange solid", "green solid", "maroon solid" };
}

/*
 * Drives whole matches against the computer through Host. Each test boots a fresh device with 1000
 * coins and loads the AI table. It then shoots, pots balls or fires triggers by hand and checks
 * turns, ball kinds, info texts and coin totals. Frames run at 0.1 s each, so frame counts map to
 * seconds of game time. GameManagerAI.wageAI is static and outlives a test, so the one test that
 * raises it puts it back to 25 afterwards.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AiMatchTests
{
    /// <summary>
    /// Boot wipes PlayerPrefs, so every call, even twice in one test, starts again from 1000 coins
    /// with nothing saved before.
    /// </summary>
    static GameManagerAI StartAi()
    {
        Host.Boot(1000);
        Host.Load("AI Game");
        return Object.FindObjectOfType<GameManagerAI>();
    }

    [Fact]
    public void GameStartsAtOnceWithThePersonToPlay()
    {
        GameManagerAI game = StartAi();
        Host.Frames(3);
        // The 25 wage is taken on start, 1000 − 25 = 975, while the pot text shows both stakes, 2
        // × 25 = 50.
        Assert.Equal(975, SavedData.GetCoins());
        Assert.Equal("50", Host.Find<Text>("Pot").text);
        Assert.Equal(1, game.playerHasTurn);
        Assert.True(Host.Ai(1).hasTurn);
    }

    [Fact]
    public void PersonTurnsTheAimSnapsAndShoots()
    {
        StartAi();
        WhiteBallLauncherAI launcher = Object.FindObjectOfType<WhiteBallLauncherAI>();
        // Holding the horizontal axis for two frames turns the aim, and the line's far end then
        // points toward negative z, the direction the later shot takes.
        Input.axes["Horizontal"] = 1;
        Host.Frames(2);
        Input.axes["Horizontal"] = 0;
        Host.Frames(1);
        Assert.True(launcher.GetComponent<LineRenderer>().GetPosition(1).z < 0);
        Host.Trigger("red stripe", "Line Collider");
        Assert.True(launcher.snappedOnBall);
        Assert.Equal(Host.Find<Transform>("red stripe").position.x, launcher.circle.position.x);

        Host.Shoot();
        Host.Pot("yellow solid");
        Object.FindObjectOfType<KindMenuAI>().ChooseSolid();
        Host.Trigger("red stripe", "Line Collider");
        Host.Trigger("red solid", "Line Collider");
        // Once solids are chosen, touching the red stripe leaves its child sprite shown while
        // touching the red solid hides it.
        Assert.True(Host.Find<BallAI>("red stripe").GetComponentInChildren<SpriteRenderer>().enabled);
        Assert.False(Host.Find<BallAI>("red solid").GetComponentInChildren<SpriteRenderer>().enabled);

        Rigidbody white = Host.Find<Rigidbody>("White Ball");
        Input.mouseButtons[0] = true;
        Object.FindObjectOfType<LaunchButtonAI>().Drag();
        Host.Frames(1);
        Input.mouseButtons[0] = false;
        // fixedDeltaTime is raised to one second for these frames, so no physics step runs and the
        // turn is still the person's; the next ordinary frame gives the white ball its speed of
        // 10.
        Host.FramesBeforePhysics(2);
        Assert.Equal(1, Object.FindObjectOfType<GameManagerAI>().playerHasTurn);
        Host.Frames(1);
        Assert.Equal(10f, white.velocity.magnitude, 3);
        Assert.True(white.velocity.z < 0);

        // Potting nothing hands the turn to the computer, and a shot by the person during that
        // turn leaves the white ball still.
        Host.Pot();
        Assert.Equal(2, Object.FindObjectOfType<GameManagerAI>().playerHasTurn);
        white.velocity = Vector3.zero;
        Host.Shoot();
        Host.Frames(1);
        Assert.Equal(0f, white.velocity.magnitude);
    }

    [Fact]
    public void PottedBallsDecideWhoPlaysNext()
    {
        GameManagerAI game = StartAi();
        Host.Shoot();
        Host.Pot("yellow stripe");
        Assert.True(Object.FindObjectOfType<ShredderAI>().isFirstBallScored);
        Assert.True(Object.FindObjectOfType<KindMenuAI>().choosing);
        Assert.Equal(BallKind.stripe, Host.Ai(1).GetBallKind());
        Assert.True(Host.Find<Image>("yellow 1").enabled);
        Assert.True(Host.Ai(1).hasTurn);

        Host.Shoot();
        Host.Pot();
        Assert.Equal(2, game.playerHasTurn);

        // Eleven frames (1.1 s) let the computer take its shot; Rest stops every body, so the
        // empty shot returns the turn to the person.
        Host.Frames(11);
        Host.Rest();
        Assert.Equal(1, game.playerHasTurn);
        Transform white = Host.Find<Transform>("White Ball");
        white.position = Vector3.zero;
        Host.Shoot();
        // Potting the white ball passes the turn and puts the ball back at x = −2.
        Host.Pot("White Ball");
        Assert.Equal(2, game.playerHasTurn);
        Assert.Equal(-2f, white.position.x);

        // A ball entering a pocket is given a downward speed of 1.
        Host.Trigger("Hole 1", "red solid");
        Assert.Equal(-1f, Host.Find<Rigidbody>("red solid").velocity.y);
    }

    [Fact]
    public void ComputerAimsAtABallOnTheTableAndSettlesTheKinds()
    {
        GameManagerAI game = StartAi();
        Host.Shoot();
        Host.Pot();
        Rigidbody white = Host.Find<Rigidbody>("White Ball");
        // The computer waits: after 0.5 s the white ball is still at rest, and by 1.1 s it moves
        // toward some non-black ball, matched within 0.001.
        Host.Frames(5);
        Assert.Equal(0f, white.velocity.magnitude);
        Host.Frames(6);
        Vector3 aim = white.velocity.normalized;
        Assert.Contains(Object.FindObjectsOfType<BallAI>(), ball => ball.ballColor != BallColor.black &&
            Vector3.Distance(aim, (ball.transform.position - white.transform.position).normalized) < 0.001f);

        // When the computer pots the first ball, its kind is settled without the menu choosing and
        // the turn stays with it.
        Host.Pot("blue stripe");
        Assert.True(Object.FindObjectOfType<KindMenuAI>().choseKind);
        Assert.False(Object.FindObjectOfType<KindMenuAI>().choosing);
        Assert.Equal(BallKind.stripe, Host.Ai(2).GetBallKind());
        Assert.True(Host.Find<Image>("blue 2").enabled);
        Assert.Equal(2, game.playerHasTurn);
    }

    [Fact]
    public void ChoosingAKindSwapsTheRowsOnlyWhenItDiffers()
    {
        StartAi();
        Host.Shoot();
        Host.Pot("yellow solid");
        Object.FindObjectOfType<KindMenuAI>().ChooseStripes();
        Assert.Equal(BallKind.stripe, Host.Ai(1).GetBallKind());
        // Choosing stripes after a solid went in moves the yellow mark to row 2, while choosing
        // solid below keeps it in row 1.
        Assert.True(Host.Find<BallUITextureAI>("yellow 2").scored);
        Assert.Equal("You are Stripes!", Host.Info(1));

        StartAi();
        Host.Shoot();
        Host.Pot("yellow solid");
        Object.FindObjectOfType<KindMenuAI>().ChooseSolid();
        Assert.Equal(BallKind.solid, Host.Ai(1).GetBallKind());
        Assert.True(Host.Find<BallUITextureAI>("yellow 1").scored);
        Assert.Equal("You are Solid!", Host.Info(1));
    }

    [Fact]
    public void BlackBallWinsOnlyWithTheSevenScored()
    {
        GameManagerAI game = StartAi();
        Host.Shoot();
        Host.Pot("Black Ball");
        Assert.Equal("You won!", Host.Info(2));
        // Sinking the black early gives player 2 the win and pays nothing back; 32 frames (3.2 s)
        // later the AI lobby loads.
        Assert.Equal(975, SavedData.GetCoins());
        Assert.False(game.gameStarted);
        Host.Frames(32);
        Assert.Equal("AI Lobby", Host.Scene());

        StartAi();
        Host.Shoot();
        Host.Pot(Host.Solids);
        Host.Shoot();
        Host.Pot("Black Ball");
        Assert.Equal("You won!", Host.Info(1));
        // After all seven solids, the black wins and pays the pot, 975 + 50 = 1025.
        Assert.Equal(1025, SavedData.GetCoins());
    }

    [Fact]
    public void AtADeclarationWageTheBlackMustGoInTheChosenHole()
    {
        // wageAI is static, so the finally block restores 25 for the tests that follow.
        GameManagerAI.wageAI = 500;
        try
        {
            foreach (bool intoChosenHole in new[] { true, false })
            {
                StartAi();
                Host.Shoot();
                Host.Pot(Host.Solids);
                Assert.All(Object.FindObjectsOfType<HoleAI>(), hole => Assert.True(hole.chooseButton.gameObject.activeSelf));
                Host.Find<HoleAI>("Hole 3").Choose();
                Host.Shoot();
                Host.Trigger(intoChosenHole ? "Hole 3" : "Hole 4", "Black Ball");
                Assert.Equal(intoChosenHole ? "You won by declaration!" : "You won: black ball in the wrong hole!", Host.Info(intoChosenHole ? 1 : 2));
                // With a 500 wage, 1000 − 500 = 500 remains; a win by declaration adds the 1000
                // pot.
                Assert.Equal(intoChosenHole ? 1500 : 500, SavedData.GetCoins());
            }

            StartAi();
            Host.Shoot();
            Host.Pot();
            // Still at the 500 wage but with no solids potted, the black in any hole gives the win
            // to player 2 and ends the game.
            Host.Trigger("Hole 2", "Black Ball");
            Assert.Equal("You won!", Host.Info(2));
            Assert.False(Object.FindObjectOfType<GameManagerAI>().gameStarted);
        }
        finally
        {
            GameManagerAI.wageAI = 25;
        }
    }

    [Fact]
    public void LeavingTheGameGoesBackToTheAiLobby()
    {
        StartAi().LeaveGame();
        Host.Frames(1);
        Assert.Equal("AI Lobby", Host.Scene());
    }
}

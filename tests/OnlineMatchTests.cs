/*
 * Plays online matches through Host.StartOnline, which walks from the lobby into the Game scene
 * and then adds the second client's player. Player 1 is therefore this client and player 2 the
 * other one. The tests fire shots, pots and triggers by hand and check turns, ball kinds, info
 * texts, coins and the Photon room. A turn handed away is taken back with GiveNextTurn(false) so
 * this client can shoot again.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class OnlineMatchTests
{
    [Fact]
    public void GameStartsOnceBothPlayersAreThere()
    {
        Host.Boot(1000);
        SavedData.SaveAvatar(3);
        // The avatar saved before the match is the one shown for player 1.
        GameManager game = Host.StartOnline(lobby => lobby.Play100());
        Host.Frames(5);
        Player me = Host.Online(1);
        Assert.True(me.GetComponent<PhotonView>().isMine);
        Assert.True(game.isLeader);
        Assert.Equal(PhotonNetwork.playerName, Host.Find<Text>("Name 1").text);
        Assert.Same(Object.FindObjectOfType<AvatarManager>().avatars[3], Host.Find<Image>("Avatar 1").sprite);
        Assert.True(game.gameStarted);
        Assert.True(me.hasTurn);
        Assert.False(Host.Online(2).hasTurn);
        Assert.Equal(1, game.playerHasTurn);
        // Starting takes the 100 wage, 1000 − 100 = 900.
        Assert.Equal(900, SavedData.GetCoins());
    }

    [Fact]
    public void AimLineFollowsTheJoystickAndSnapsOnBalls()
    {
        Host.Boot(1000);
        Host.StartOnline(lobby => lobby.Play100());
        // A drag to (200, 100) aims along +x: after two frames the line ends at x = 1, the circle
        // sits at x = 1 and the line collider at x = −0.5.
        Object.FindObjectOfType<CueController>().OnDrag(new PointerEventData { position = new Vector2(200, 100) });
        Host.Frames(2);
        WhiteBallLauncher launcher = Object.FindObjectOfType<WhiteBallLauncher>();
        Assert.Equal(1f, launcher.GetComponent<LineRenderer>().GetPosition(1).x, 3);
        Assert.Equal(-0.5f, Host.Find<BoxCollider>("Line Collider").transform.position.x, 3);
        Assert.Equal(1f, launcher.circle.position.x, 3);

        Host.Trigger("red stripe", "Line Collider");
        Assert.True(launcher.snappedOnBall);
        Assert.Equal(Host.Find<Transform>("red stripe").position.z, launcher.circle.position.z);
        // Before any kind is chosen, touching the red stripe hides its child sprite.
        Assert.False(Host.Find<Ball>("red stripe").GetComponentInChildren<SpriteRenderer>().enabled);

        Host.Shoot();
        Host.Pot("yellow solid");
        Object.FindObjectOfType<KindMenu>().ChooseSolid();
        // After solids are chosen, the red stripe's sprite stays shown and the red solid's is
        // hidden.
        Host.Trigger("red stripe", "Line Collider");
        Host.Trigger("red solid", "Line Collider");
        Assert.True(Host.Find<Ball>("red stripe").GetComponentInChildren<SpriteRenderer>().enabled);
        Assert.False(Host.Find<Ball>("red solid").GetComponentInChildren<SpriteRenderer>().enabled);
    }

    [Fact]
    public void ShotStrikesTheWhiteBallOnlyOnYourTurn()
    {
        Host.Boot(1000);
        GameManager game = Host.StartOnline(lobby => lobby.Play100());
        Object.FindObjectOfType<CueController>().OnDrag(new PointerEventData { position = new Vector2(200, 100) });
        Rigidbody white = Host.Find<Rigidbody>("White Ball");
        LineRenderer ballLine = Host.Find<LineRenderer>("blue solid");
        // The blue solid's guide line is set by hand so the shot can be seen to reset it to x = 0.
        ballLine.SetPosition(1, Vector3.one);
        Input.mouseButtons[0] = true;
        Object.FindObjectOfType<LaunchButton>().Drag();
        // While the mouse button is held, the white ball does not move.
        Host.Frames(2);
        Assert.Equal(0f, white.velocity.x);
        Input.mouseButtons[0] = false;
        // No physics step falls in these frames, so the turn has not moved yet; the next frame
        // gives a speed of 10 along x.
        Host.FramesBeforePhysics(2);
        Assert.Equal(1, game.playerHasTurn);
        Host.Frames(1);
        Assert.Equal(10f, white.velocity.x, 3);
        Assert.Equal(0f, ballLine.GetPosition(1).x);

        // With nothing potted the turn goes to player 2, and a shot from this client then leaves
        // the white ball still.
        Host.Rest();
        Assert.Equal(2, game.playerHasTurn);
        Host.Shoot();
        Host.Frames(1);
        Assert.Equal(0f, white.velocity.x);

        // GiveNextTurn(false) gives the turn back, and the next shot moves the ball again.
        game.GiveNextTurn(false);
        Host.Shoot();
        Host.Frames(1);
        Assert.Equal(10f, white.velocity.x, 3);

        Rigidbody yellow = Host.Find<Rigidbody>("yellow solid");
        // A collision at speed 1 makes no sound, while one at speed 3 plays the ball's audio.
        yellow.velocity = new Vector3(1, 0, 0);
        yellow.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = Host.Find<Collider>("blue solid") });
        Assert.False(yellow.GetComponent<AudioSource>().isPlaying);
        yellow.velocity = new Vector3(3, 0, 0);
        yellow.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = Host.Find<Collider>("blue solid") });
        Assert.True(yellow.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void PottedBallsDecideWhoPlaysNext()
    {
        Host.Boot(1000);
        GameManager game = Host.StartOnline(lobby => lobby.Play100());
        Player me = Host.Online(1);

        Host.Shoot();
        Host.Pot("yellow stripe");
        Assert.True(Object.FindObjectOfType<Shredder>().isFirstBallScored);
        Assert.Equal(BallKind.stripe, me.GetBallKind());
        Assert.True(Object.FindObjectOfType<KindMenu>().choosing);
        Assert.True(Host.Find<Image>("yellow 1").enabled);
        Assert.True(me.hasTurn);

        Host.Shoot();
        Host.Pot();
        Assert.Equal(2, game.playerHasTurn);
        Assert.True(Host.Online(2).hasTurn);
        Assert.False(me.hasTurn);

        // The turn is taken back so this client commits the white ball foul, after which the ball
        // returns to x = −2 and player 2 plays next.
        game.GiveNextTurn(false);
        Transform white = Host.Find<Transform>("White Ball");
        white.position = Vector3.zero;
        Host.Shoot();
        Host.Pot("White Ball");
        Assert.Equal(2, game.playerHasTurn);
        Assert.Equal(-2f, white.position.x);
    }

    [Fact]
    public void ChoosingAKindSwapsTheRowsOnlyWhenItDiffers()
    {
        Host.Boot(1000);
        Host.StartOnline(lobby => lobby.Play100());
        Host.Shoot();
        Host.Pot("yellow solid");
        // Choosing stripes after a solid went in gives the other client solids and moves the
        // yellow mark to row 2, and each info line names that player's kind.
        Object.FindObjectOfType<KindMenu>().ChooseStripes();
        Assert.Equal(BallKind.stripe, Host.Online(1).GetBallKind());
        Assert.Equal(BallKind.solid, Host.Online(2).GetBallKind());
        Assert.True(Host.Find<BallUITexture>("yellow 2").scored);
        Assert.False(Host.Find<BallUITexture>("yellow 1").scored);
        Assert.Equal("You are Stripes!", Host.Info(1));
        Assert.Equal("You are Solid!", Host.Info(2));

        Host.Boot(1000);
        Host.StartOnline(lobby => lobby.Play100());
        Host.Shoot();
        Host.Pot("yellow solid");
        Object.FindObjectOfType<KindMenu>().ChooseSolid();
        Assert.Equal(BallKind.solid, Host.Online(1).GetBallKind());
        Assert.True(Host.Find<BallUITexture>("yellow 1").scored);
        Assert.Equal("You are Solid!", Host.Info(1));
    }

    [Fact]
    public void BlackBallEndsTheGameForTheShooterOnlyWithItsSevenScored()
    {
        Host.Boot(1000);
        GameManager game = Host.StartOnline(lobby => lobby.Play100());
        Host.Shoot();
        Host.Pot("Black Ball");
        Assert.Equal("You won!", Host.Info(2));
        Assert.Equal("You lost!", Host.Info(1));
        // A black sunk early hands the win to player 2 without a payout, and the room is left at
        // once.
        Assert.Equal(900, SavedData.GetCoins());
        Assert.False(game.gameStarted);
        Assert.Null(PhotonNetwork.room);
        // The lobby loads between 2.9 s and 3.2 s after the game ends.
        Host.Frames(29);
        Assert.Equal("Game", Host.Scene());
        Host.Frames(3);
        Assert.Equal("Lobby", Host.Scene());

        Host.Boot(1000);
        Host.StartOnline(lobby => lobby.Play100());
        Host.Shoot();
        Host.Pot(Host.Solids);
        Host.Shoot();
        Host.Pot("Black Ball");
        Assert.Equal("You won!", Host.Info(1));
        // Winning with all seven solids down pays the 200 pot, 900 + 200 = 1100.
        Assert.Equal(1100, SavedData.GetCoins());
    }

    [Fact]
    public void AtADeclarationTableTheBlackMustGoInTheChosenHole()
    {
        foreach (bool intoChosenHole in new[] { true, false })
        {
            Host.Boot(1000);
            // Boot resets coins each round; the 500 table takes 500, and a declared win adds the
            // 1000 pot for 1500.
            GameManager game = Host.StartOnline(lobby => lobby.Play500());
            Host.Shoot();
            Host.Pot(Host.Solids);
            Assert.All(Object.FindObjectsOfType<Hole>(), hole => Assert.True(hole.chooseButton.gameObject.activeSelf));
            Host.Find<Hole>("Hole 3").Choose();
            // Choose marks Hole 3 as declared, and sinking the black in Hole 4 instead gives the
            // win to player 2.
            Assert.True(Host.Find<Hole>("Hole 3").declared);
            Host.Shoot();
            Host.Trigger(intoChosenHole ? "Hole 3" : "Hole 4", "Black Ball");
            Assert.Equal(intoChosenHole ? "You won by declaration!" : "You won: black ball in the wrong hole!", Host.Info(intoChosenHole ? 1 : 2));
            Assert.Equal(intoChosenHole ? 1500 : 500, SavedData.GetCoins());
            Assert.False(game.gameStarted);
            Host.Frames(32);
            Assert.Equal("Lobby", Host.Scene());
        }
    }

    [Fact]
    public void ChatMessageShowsForThreeSeconds()
    {
        Host.Boot(1000);
        Host.StartOnline(lobby => lobby.Play100());
        Chat chat = Object.FindObjectOfType<Chat>();
        // Only the first chat button starts out visible.
        Assert.True(chat.chatButton1.gameObject.activeSelf);
        Assert.False(chat.chatButton2.gameObject.activeSelf);
        chat.WriteMessage3(1);
        Assert.Equal("Nice Shot", Host.Find<Text>("Chat Text 1").text);
        // After 31 frames (3.1 s) the message is hidden and its text cleared.
        Host.Frames(31);
        Assert.False(chat.chatDisplay1.gameObject.activeSelf);
        Assert.Equal("", chat.chatDisplay1.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void LeavingTheGameLeavesTheRoom()
    {
        Host.Boot(1000);
        Host.StartOnline(lobby => lobby.Play100()).LeaveGame();
        // LeaveGame leaves the Photon room at once, and the lobby loads on the next frame.
        Assert.Null(PhotonNetwork.room);
        Host.Frames(1);
        Assert.Equal("Lobby", Host.Scene());
    }
}

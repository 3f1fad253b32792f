/*
 * Plays local matches in the Game scene and checks what should follow: a clicked roll and the
 * pawn's walk, ladders and snakes, the idle timeout, the last square, the Restart, Menu and Quit
 * buttons, and the camera bounds. Each test gets a fresh database and a host on the Menu scene
 * from GameTest, then reaches the Game scene through StartMatch or the Play button. From there it
 * either issues host commands or writes the static turn fields of DiceScript and PathFollowing
 * directly, and runs frames with Until until the scripts have reacted.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LocalMatchTests : GameTest
{
    /// <summary>Menu, Play, and the Restart button for a match with the local state reset.</summary>
    static void StartMatch()
    {
        // The static fields of DiceScript and PathFollowing last for the whole test run, so
        // Restart is clicked to clear whatever an earlier test left in them.
        Run("click Play", "wait 1.1", "click Restart", "wait 1");
        Assert.Equal("Game", Engine.SceneName);
    }

    /// <summary>The opponent's turn as it stands once its roll has landed: the dice at its spot.</summary>
    static void OpponentHasRolled()
    {
        DiceScript.userturn = false;
        DiceScript.opponentTurn = true;
        DiceScript.AllowDiceClick = false;
        GameObject.Find("btnDice").transform.position = GameObject.Find("OpponentDiceSpot").transform.position;
    }

    [Fact]
    public void ClickRollsAFaceThatTheTokenWalksThenTheOpponentRolls()
    {
        StartMatch();
        Run("click btnDice");
        // After Restart the face is 0, and it turns positive only once the roll has landed, which
        // takes several frames.
        Until(() => DiceScript.CurrentDiceValue > 0);
        int face = DiceScript.CurrentDiceValue;
        Assert.Contains(face, new[] { 1, 2, 3, 4, 6 });
        // Sprite names are indexed by face, so a roll of 3 must show "three"; indexes 0 and 5 are
        // blank because neither face is expected.
        Assert.Equal(new[] { "", "one", "two", "three", "four", "", "six" }[face], GameObject.Find("btnDice").GetComponent<Image>().sprite.name);

        // Once opponentTurn is set, the player's walk is done, so the score shows the face, such
        // as "3" after a roll of 3 from the starting 0.
        Until(() => DiceScript.opponentTurn);
        Assert.Equal(face.ToString(), Shown("PlayerScore"));
        // The opponent's turn is over when the dice is clickable for the player again; by then the
        // opponent's score has moved off 0.
        Until(() => DiceScript.userturn && GameObject.Find("btnDice").GetComponent<Button>().interactable);
        Assert.NotEqual("0", Shown("OpponentScore"));
    }

    /// <summary>
    /// From square 15 a roll of 1 ends on 28, a ladder, and the side that climbed rolls again. From
    /// 16 it ends on 6, a snake, and the turn passes to the other side.
    /// </summary>
    [Theory]
    [InlineData(1, 15, 28, true)]
    [InlineData(1, 16, 6, false)]
    [InlineData(2, 15, 28, false)]
    [InlineData(2, 16, 6, true)]
    public void LaddersAndSnakesJumpThenDecideWhoRolls(int player, int square, int landing, bool userRollsNext)
    {
        StartMatch();
        // A roll of 1, handed over as DiceScript hands a landed roll.
        DiceScript.CurrentDiceValue = 1;
        if (player == 1)
        {
            PathFollowing.Player1CurrentNode = square;
            PathFollowing.tempDicep1 = 1;
            Until(() => PathFollowing.Player1CurrentNode == landing && !PathFollowing.p1action);
        }
        else
        {
            OpponentHasRolled();
            PathFollowing.Player2CurrentNode = square;
            PathFollowing.tempDicep2 = 1;
            Until(() => PathFollowing.Player2CurrentNode == landing && !PathFollowing.p2action);
        }

        Assert.Equal(landing.ToString(), Shown(player == 1 ? "PlayerScore" : "OpponentScore"));
        Assert.Equal(userRollsNext, DiceScript.userturn);
        Assert.Equal(!userRollsNext, DiceScript.opponentTurn);
        if (landing > square)
        {
            // The ladder's extra roll of 1 takes the pawn from the top to the square after it.
            DiceScript.CurrentDiceValue = 1;
            // For player 1 this gives tempDicep1 = 1 and tempDicep2 = 0, and for player 2 the
            // reverse, so only the side that climbed moves.
            PathFollowing.tempDicep1 = 2 - player;
            PathFollowing.tempDicep2 = player - 1;
            Until(() => (player == 1 ? PathFollowing.Player1CurrentNode : PathFollowing.Player2CurrentNode) == landing + 1);
            // Square 29, reached from the ladder top at 28, is drawn at Node28.
            Assert.True(DrawnOn("Player" + player, landing + 1));
        }
    }

    [Fact]
    public void AnIdleTurnPassesToTheOpponentAfterTenSeconds()
    {
        StartMatch();
        // The ten seconds count from the dice's arrival at the player's spot, about half a second in.
        Run("wait 9.3");
        Assert.True(DiceScript.userturn);
        // With StartMatch's wait of 1 after Restart, the clock stood about 10.3 s after Restart,
        // just short of ten seconds after the dice's arrival; 0.3 more passes that.
        Run("wait 0.3");
        Assert.True(DiceScript.opponentTurn);
        // The lapsed turn moved nothing, so the player's score is still 0.
        Assert.Equal("0", Shown("PlayerScore"));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void Square131LoadsGameover(int player)
    {
        StartMatch();
        DiceScript.CurrentDiceValue = 1;
        if (player == 1)
        {
            // Square 130 plus the roll of 1 is square 131, drawn at Node130, which should end the
            // game for either side.
            PathFollowing.Player1CurrentNode = 130;
            PathFollowing.tempDicep1 = 1;
        }
        else
        {
            OpponentHasRolled();
            PathFollowing.Player2CurrentNode = 130;
            PathFollowing.tempDicep2 = 1;
        }
        Until(() => Engine.SceneName == "Gameover");
    }

    [Fact]
    public void RestartResetsTheMatchAndMenuButtonsLoadTheMenu()
    {
        StartMatch();
        // An opponent turn caught mid-move, which Restart must undo.
        DiceScript.userturn = false;
        DiceScript.opponentTurn = true;
        DiceScript.CurrentDiceValue = 3;
        PathFollowing.p2action = true;
        Run("click Restart");
        Assert.Equal("Game", Engine.SceneName);
        Assert.True(DiceScript.userturn && !DiceScript.opponentTurn && !PathFollowing.p2action);
        Assert.Equal(0, DiceScript.CurrentDiceValue);

        Run("click Menu");
        Assert.Equal("Menu", Engine.SceneName);
        // Starts the host straight on the Gameover scene to check that scene's own Menu button.
        Engine.Start(Scenes.Build, "Gameover");
        Run("click Menu");
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Fact]
    public void QuitEndsTheProgramFourSecondsLater()
    {
        StartMatch();
        // 3.9 seconds falls just short of the four-second delay, and 0.2 more passes it.
        Run("click Quit", "wait 3.9");
        Assert.False(Engine.QuitRequested);
        Run("wait 0.2");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void TheCameraIsKeptWithinItsBounds()
    {
        Run("click Play", "wait 1.1");
        Transform camera = GameObject.Find("Camera").transform;
        // Out of bounds in x and y: after one frame x should be at 11, y at 0, and z still at -10.
        camera.position = new Vector3(20, -5, -10);
        Engine.Frame();
        Assert.True(camera.position == new Vector3(11, 0, -10));
    }
}

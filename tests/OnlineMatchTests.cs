/*
 * Plays online matches in which Ann's device is driven through the scenes while the test acts as
 * Bob by writing to the Firebase database. OpenRoom and JoinRoom bring Ann into OnlineGame as
 * PlayerA or PlayerB, and BobRolls writes his roll fields in the order his device uses. The tests
 * then poll with Until for turn flags on DiceScriptOnline and pawn nodes on PathFollowingOnline.
 * Some tests also set those static fields directly to hand Ann a roll the way DiceScriptOnline
 * does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Firebase.Database;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Ann plays through the example's scenes; the other device, Bob, is the test writing to the database.
/// </summary>
public class OnlineMatchTests : GameTest
{
    /// <summary>Ann opens a room as PlayerA; with joins, Bob takes it as PlayerB.</summary>
    static string OpenRoom(bool joins)
    {
        Run("click Online");
        Until(() => Engine.SceneName == "OnlineGame");
        // One extra frame after the scene loads runs before the room key is read from prefs.
        Engine.Frame();
        string room = "smallboardrooms/" + PlayerPrefs.GetString("roomkey");
        if (joins)
        {
            // Bob's name and country under PlayerB plus clearing the matchmaker entry make up his
            // join; Ann's side then reports the room closed.
            Write(room + "/Players/PlayerB/displayname", "Bob");
            Write(room + "/Players/PlayerB/countryname", "France");
            Write("matchmaker/twoplayers", null);
            Until(() => DiceScriptOnline.roomClosed);
        }
        return room;
    }

    /// <summary>Bob waits in room1 as PlayerA; Ann joins it as PlayerB.</summary>
    static string JoinRoom()
    {
        // Bob's room is published in the matchmaker before Ann clicks, so she finds room1 waiting
        // and joins it as PlayerB instead of opening her own.
        Write("matchmaker/twoplayers", "room1");
        Write("smallboardrooms/room1/Players/PlayerA/displayname", "Bob");
        Write("smallboardrooms/room1/Players/PlayerA/countryname", "France");
        Run("click Online");
        Until(() => Engine.SceneName == "OnlineGame" && DiceScriptOnline.roomClosed);
        return "smallboardrooms/room1";
    }

    /// <summary>Bob's roll as his device writes it: position (the roll's start), dice, then rolls.</summary>
    static void BobRolls(string room, string place, int position, int dice, int rolls)
    {
        // rolls goes last, so by the time its change arrives, position and dice already hold this
        // roll's values.
        Write(room + "/Players/" + place + "/position", position);
        Write(room + "/Players/" + place + "/dice", dice);
        Write(room + "/Players/" + place + "/rolls", rolls);
    }

    static bool DiceClickable()
    {
        return GameObject.Find("btnDice").GetComponent<Button>().interactable;
    }

    [Fact]
    public void TheFirstPlayerOpensARoomAndWaitsWithoutRolling()
    {
        string room = OpenRoom(false);
        Assert.Equal("PlayerA", PlayerPrefs.GetString("playerplace"));
        Assert.Equal(PlayerPrefs.GetString("roomkey"), Stored("matchmaker/twoplayers"));
        Assert.Equal("Ann", Stored(room + "/Players/PlayerA/displayname"));
        // Twelve seconds alone is more than the 11 that pass an idle turn once Bob is in, yet no
        // rolls entry appears, so a player waiting without an opponent keeps her turn.
        Run("wait 12");
        Assert.Null(Stored(room + "/Players/PlayerA/rolls"));
    }

    [Fact]
    public void TheSecondPlayerJoinsTheWaitingRoom()
    {
        JoinRoom();
        Assert.Equal("room1", PlayerPrefs.GetString("roomkey"));
        Assert.Equal("PlayerB", PlayerPrefs.GetString("playerplace"));
        Assert.Null(Stored("matchmaker/twoplayers"));
        Assert.Equal("Ann", Stored("smallboardrooms/room1/Players/PlayerB/displayname"));
    }

    [Fact]
    public void NamesCountriesAndFlagsShowOnceTheOpponentIsIn()
    {
        string room = OpenRoom(false);
        // Ann's country is whatever her device wrote, so it is read back; the flag sprite is named
        // by that country in lower case.
        string country = Stored(room + "/Players/PlayerA/countryname");
        Assert.Equal("Ann", Shown("DisplayName"));
        Assert.Equal(country, Shown("CountryName"));
        Assert.Equal(country.ToLower(), GameObject.Find("Flag").GetComponent<Image>().sprite.name);
        Assert.Equal("Please wait..", Shown("OpponentName"));

        Write(room + "/Players/PlayerB/displayname", "Bob");
        Write(room + "/Players/PlayerB/countryname", "France");
        // One frame delivers Bob's writes to the opponent panel.
        Engine.Frame();
        Assert.Equal("Bob", Shown("OpponentName"));
        Assert.Equal("France", Shown("OpponentCountry"));
        Assert.Equal("france", GameObject.Find("OpponentFlag").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void EachRollIsWrittenToTheRoomAndTheTurnsAlternate()
    {
        string room = OpenRoom(true);
        Run("wait 1", "click btnDice");
        Until(() => DiceScriptOnline.opponentTurn && !DiceClickable());
        string dice = Stored(room + "/Players/PlayerA/dice");
        Assert.Equal("1", Stored(room + "/Players/PlayerA/rolls"));
        Assert.Equal(dice, Shown("PlayerScore"));
        // position holds where the roll started, 0 for a first roll; the landing square shows as
        // PlayerScore, equal to the dice.
        Assert.Equal("0", Stored(room + "/Players/PlayerA/position"));
        Assert.NotNull(Host.Execute("click btnDice", false));

        // Bob rolls 3 from 0, so his score shows 3 once Ann's turn returns.
        BobRolls(room, "PlayerB", 0, 3, 1);
        Until(() => DiceScriptOnline.userturn);
        Assert.Equal("3", Shown("OpponentScore"));
    }

    [Fact]
    public void LaddersGiveAnotherRollAndAMissedMoveIsSetFromThePosition()
    {
        string room = JoinRoom();
        // Ann stands on 5 and has missed Bob's move to 15: both pawns are set before his roll of 1.
        PathFollowingOnline.Player1CurrentNode = 5;
        BobRolls(room, "PlayerA", 15, 1, 1);
        // Bob's pawn is placed at 15 from position and moved 1 to 16, while Ann's pawn stays drawn
        // on 5.
        Until(() => PathFollowingOnline.Player2CurrentNode == 16);
        Assert.True(DrawnOn("Player2", 16) && DrawnOn("Player1", 5));
        // 16 is a ladder foot: the pawn climbs to 28, the dice value is reset to 0 and the turn
        // stays with Bob for another roll, while PlayerScore still shows Ann's square 5.
        Until(() => PathFollowingOnline.Player2CurrentNode == 28 && !PathFollowingOnline.p2action && DiceScriptOnline.CurrentDiceValue == 0);
        Assert.Equal("5", Shown("PlayerScore"));
        Assert.True(DiceScriptOnline.opponentTurn);
        // His extra roll starts from the ladder top 28 with roll count 2; 28 + 1 shows as 29.
        BobRolls(room, "PlayerA", 28, 1, 2);
        Until(() => DiceScriptOnline.userturn);
        Assert.Equal("29", Shown("OpponentScore"));

        // Ann's own roll of 1 from 15, as DiceScriptOnline hands it over: the ladder gives her another
        // roll, which starts from its top.
        PathFollowingOnline.Player1CurrentNode = 15;
        DiceScriptOnline.CurrentDiceValue = 1;
        PathFollowingOnline.tempDicep1 = 1;
        // From 15 a roll of 1 reaches the same ladder at 16, so Ann ends on 28 with the dice reset
        // and the turn still hers.
        Until(() => PathFollowingOnline.Player1CurrentNode == 28 && DiceScriptOnline.CurrentDiceValue == 0);
        Assert.True(DiceScriptOnline.userturn && !DiceScriptOnline.opponentTurn);
        Run("wait 1", "click btnDice");
        Until(() => Stored(room + "/Players/PlayerB/rolls") == "1");
        // The position written with her extra roll is the ladder top 28, not 15.
        Assert.Equal("28", Stored(room + "/Players/PlayerB/position"));
        Until(() => PathFollowingOnline.Player1CurrentNode == 29);
        Assert.True(DrawnOn("Player1", 29));
    }

    [Fact]
    public void AnIdleTurnWritesDiceZeroAndPassesAndTheOpponentsComesBack()
    {
        string room = OpenRoom(true);
        // With Bob in, 11 seconds without a click passes Ann's turn, written as dice 0 with roll
        // count 1.
        Run("wait 11");
        Assert.Equal("0", Stored(room + "/Players/PlayerA/dice"));
        Assert.Equal("1", Stored(room + "/Players/PlayerA/rolls"));
        Assert.True(DiceScriptOnline.opponentTurn);

        // Bob's idle pass looks the same, and Ann gets the turn back with his score at 0.
        BobRolls(room, "PlayerB", 0, 0, 1);
        Until(() => DiceScriptOnline.userturn);
        Assert.Equal("0", Shown("OpponentScore"));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void WhenTheOpponentLeavesTheBoardStops(bool roomRemoved)
    {
        string room = OpenRoom(true);
        // Bob leaves either by deleting the whole room or by setting leftroom to his place.
        Write(roomRemoved ? room : room + "/leftroom", roomRemoved ? null : "PlayerB");
        Until(() => DiceScriptOnline.leftTheRoom);
        // After he leaves, a dice click moves nothing: three seconds later the score and dice
        // value are still 0.
        Run("click btnDice", "wait 3");
        Assert.Equal("0", Shown("PlayerScore"));
        Assert.Equal(0, DiceScriptOnline.CurrentDiceValue);
        Run("click Menu");
        Assert.Equal("Menu", Engine.SceneName);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void RestartWritesLeftroomFreesTheRoomAndResets(bool joined)
    {
        string room = OpenRoom(joined);
        List<object> leftroom = new List<object>();
        // Restart deletes the room right after writing leftroom, so the written PlayerA is seen
        // only in this listener's recorded values, not through Stored.
        FirebaseDatabase.DefaultInstance.GetReference(room + "/leftroom").ValueChanged += (sender, args) => leftroom.Add(args.Snapshot.Value);
        // The pawn is moved to 40 so its reset to 0 can be seen.
        PathFollowingOnline.Player1CurrentNode = 40;
        Run("click Restart");
        Assert.Null(Stored(room));
        Assert.Null(Stored("matchmaker/twoplayers"));
        Assert.Equal("MatchMaking", Engine.SceneName);
        Assert.False(GameManagement.OnlineMode);
        Assert.Equal(0, PathFollowingOnline.Player1CurrentNode);
        // One frame lets the listener receive the change before the list is checked.
        Engine.Frame();
        Assert.Contains("PlayerA", leftroom);

        // In her next room, the old room's later change reaches no name panel of the old board.
        Until(() => Engine.SceneName == "OnlineGame");
        // Standard error is captured for the one frame after the late write to the old room; no
        // exception text may appear in it.
        TextWriter error = Console.Error;
        StringWriter errors = new StringWriter();
        Console.SetError(errors);
        Write(room + "/leftroom", "PlayerB");
        Engine.Frame();
        Console.SetError(error);
        Assert.DoesNotContain("Exception", errors.ToString());
    }

    [Fact]
    public void QuitDeletesTheRoom()
    {
        string room = OpenRoom(true);
        Run("click Quit");
        Assert.Null(Stored(room));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void Square131LoadsGameoverOnBothScreens(bool ownPawn)
    {
        // Square 131 is reached from 130 by a roll of 1, either by Ann's own pawn, handed its roll
        // through the static fields, or by Bob's pawn as PlayerA.
        if (ownPawn)
        {
            OpenRoom(true);
            PathFollowingOnline.Player1CurrentNode = 130;
            DiceScriptOnline.CurrentDiceValue = 1;
            PathFollowingOnline.tempDicep1 = 1;
        }
        else
        {
            BobRolls(JoinRoom(), "PlayerA", 130, 1, 1);
        }
        Until(() => Engine.SceneName == "Gameover");
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Unity.Editor;
using Firebase.Database;

/// <summary>
/// Online dice turns, DiceScript's twin for the room smallboardrooms/&lt;roomkey&gt;. This player is
/// player 1 on its own screen. Each roll is written to its entry under Players (position, the node
/// it starts from, dice, and rolls counting them), and the opponent's rolls are read from the other
/// entry and walked as player 2.
/// PlayerA has the first turn, and nothing is rolled before both players are in the room.
/// </summary>
public class DiceScriptOnline : MonoBehaviour
{
    public GameObject DiceObject;
    public GameObject PlayerDiceLocation;
    public GameObject OpponentDiceLocation;


    float Timer;
    public float MoveSpeed = 24.0f;

    public static int CurrentDiceValue = 0;

    /// <summary>
    /// Rolls made by this player and rolls of the opponent applied here.
    /// </summary>
    public static int Player1checknumber = 0;
    public static int Player2checknumber = 0;

    public static Text playerText;
    public static Text opponentText;

    public Sprite spinimage;
    public Sprite one;
    public Sprite two;
    public Sprite three;
    public Sprite four;
    public Sprite six;
    public Slider Playerslider;
    public static bool userturn = true;
    public static bool AllowDiceClick = true;
    public static bool diceapplied = false;
    public static bool opponentTurn = false;
    public static bool DiceClicked = false;
    public static bool resetTimevals = false;

    /// <summary>
    /// Both players are in the room.
    /// </summary>
    public static bool roomClosed = false;
    /// <summary>
    /// The opponent left or the room is gone. The board stops.
    /// </summary>
    public static bool leftTheRoom = false;
    /// <summary>
    /// Request to remove the room, handled in the next Update.
    /// </summary>
    public static bool deleteRoom = false;

    Image sr;

    int newValue = 0;
    int ActualValue = 0;

    public float Playertime = 0;

    string playerplace;
    string opponentplace;
    DatabaseReference room;
    DataSnapshot opponentEntry;

    void Start()
    {
        PathFollowingOnline.Player1CurrentNode = 0;
        PathFollowingOnline.Player2CurrentNode = 0;
        PathFollowingOnline.Player1Ladder = 0;
        PathFollowingOnline.Player2Ladder = 0;
        PathFollowingOnline.Player1Snakes = 0;
        PathFollowingOnline.Player2Snakes = 0;
        PathFollowingOnline.P1MoveCompleted = false;
        PathFollowingOnline.isOpponentPawnMoved = false;

        sr = GameObject.Find("btnDice").GetComponent<Image>();

        playerText = GameObject.Find("PlayerScore").GetComponent<Text>();
        opponentText = GameObject.Find("OpponentScore").GetComponent<Text>();
        PathFollowingOnline.GameOver = false;
        GameManagement.OnlineMode = true;
        Playerslider.maxValue = 10;
        Playerslider.minValue = 0;
        AllowDiceClick = true;

        deleteRoom = false;
        leftTheRoom = false;
        roomClosed = false;
        Player1checknumber = 0;
        Player2checknumber = 0;
        CurrentDiceValue = 0;
        DiceClicked = false;
        playerplace = PlayerPrefs.GetString("playerplace");
        opponentplace = playerplace.Equals("PlayerA") ? "PlayerB" : "PlayerA";
        userturn = playerplace.Equals("PlayerA");
        opponentTurn = !userturn;

        // The room is kept from now on: setDefaultsonline clears roomkey before deleteRoom is handled.
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://game-db.example/");//this is for editor
        room = FirebaseDatabase.DefaultInstance.GetReference("smallboardrooms").Child(PlayerPrefs.GetString("roomkey"));
        room.ValueChanged += HandleValueChanged;
    }

    void OnDestroy()
    {
        if (room != null)
        {
            room.ValueChanged -= HandleValueChanged;
        }
    }

    private void HandleValueChanged(object sender, ValueChangedEventArgs args)
    {
        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }

        DataSnapshot snapshot = args.Snapshot;
        if (snapshot.Value == null || (snapshot.HasChild("leftroom") && snapshot.Child("leftroom").Value.ToString().Equals(opponentplace)))
        {
            leftTheRoom = true;
            return;
        }
        if (snapshot.Child("Players").HasChild(playerplace) && snapshot.Child("Players").HasChild(opponentplace))
        {
            roomClosed = true;
        }
        opponentEntry = snapshot.Child("Players").Child(opponentplace);
    }

    void Update()
    {
        if (deleteRoom)
        {
            room.RemoveValueAsync();
            deleteRoom = false;
        }
        if (leftTheRoom || !roomClosed)
        {
            return;
        }

        ///reset the time values
        if (resetTimevals)
        {
            Playerslider.value = 0;
            Playertime = 0;
            resetTimevals = false;
        }

        //Player1Start
        if (CurrentDiceValue == 0 && userturn)
        {
            DiceObject.GetComponent<Image>().sprite = spinimage;
            Timer = Time.deltaTime * MoveSpeed;
            if (DiceObject.transform.position != PlayerDiceLocation.transform.position)
            {
                Playerslider.value = 0;
                Playertime = 0;
                DiceClicked = false;
                DiceObject.GetComponent<Button>().interactable = true;
                DiceObject.transform.position = Vector3.Lerp(DiceObject.transform.position, PlayerDiceLocation.transform.position, Timer);
            }

            Playertime += Time.deltaTime;
            Playerslider.value = Playertime;
            // On timeout dice 0 is written and the turn passes without a roll.
            if (Playertime >= 10)
            {
                DiceObject.GetComponent<Button>().interactable = false;
                Playerslider.value = 0;
                Playertime = 0;
                WriteRoll(0);
                userturn = false;
                opponentTurn = true;
            }
        }

        //OpponentStart: the opponent rolls on its own device, so there is no time limit here.
        if (CurrentDiceValue == 0 && opponentTurn)
        {
            DiceObject.GetComponent<Image>().sprite = spinimage;
            Timer = Time.deltaTime * MoveSpeed;
            if (DiceObject.transform.position != OpponentDiceLocation.transform.position)
            {
                Playerslider.value = 0;
                Playertime = 0;
                AllowDiceClick = false;
                DiceObject.GetComponent<Button>().interactable = false;
                DiceObject.transform.position = Vector3.Lerp(DiceObject.transform.position, OpponentDiceLocation.transform.position, Timer);
            }

            Playertime += Time.deltaTime;
            Playerslider.value = Playertime;
            ApplyOpponentRoll();
        }

        if (DiceClicked && userturn && !opponentTurn && CurrentDiceValue == 0)
        {
            GetRandomNumber();
        }

        // Own move over: a ladder gives another roll, anything else passes the turn.
        if (PathFollowingOnline.P1MoveCompleted && !PathFollowingOnline.p1action)
        {
            PathFollowingOnline.P1MoveCompleted = false;
            CurrentDiceValue = 0;
            if (PathFollowingOnline.p1repeat)
            {
                PathFollowingOnline.p1repeat = false;
                DiceClicked = false;
                resetTimevals = true;
            }
            else
            {
                userturn = false;
                opponentTurn = true;
            }
        }

        // Opponent's move over: after a ladder its next roll is awaited, else the turn comes back.
        if (PathFollowingOnline.isOpponentPawnMoved && !PathFollowingOnline.p2action)
        {
            PathFollowingOnline.isOpponentPawnMoved = false;
            CurrentDiceValue = 0;
            if (PathFollowingOnline.p2repeat)
            {
                PathFollowingOnline.p2repeat = false;
            }
            else
            {
                TakeTurn();
            }
        }
    }

    /// <summary>
    /// Applies the opponent's newest roll once its previous move is over here. Its position is the
    /// node the roll starts from: one that differs from Player2CurrentNode is a missed update and is
    /// set first. dice 0 is a turn that timed out, and the turn comes back.
    /// </summary>
    void ApplyOpponentRoll()
    {
        if (opponentEntry == null || !opponentEntry.HasChild("rolls") || PathFollowingOnline.tempDicep2 > 0 || PathFollowingOnline.p2action)
        {
            return;
        }
        int rolls = int.Parse(opponentEntry.Child("rolls").Value.ToString());
        if (rolls <= Player2checknumber)
        {
            return;
        }
        Player2checknumber = rolls;

        int position = opponentEntry.HasChild("position") ? int.Parse(opponentEntry.Child("position").Value.ToString()) : 0;
        if (position != PathFollowingOnline.Player2CurrentNode)
        {
            PathFollowingOnline.Player2CurrentNode = position;
            PathFollowingOnline.adjustPawn = position >= 1 && PathFollowingOnline.Player1CurrentNode >= 1;
        }

        int dice = int.Parse(opponentEntry.Child("dice").Value.ToString());
        if (dice > 0)
        {
            CurrentDiceValue = dice;
            PathFollowingOnline.tempDicep2 = dice;
        }
        else
        {
            TakeTurn();
        }
    }

    void TakeTurn()
    {
        userturn = true;
        opponentTurn = false;
        AllowDiceClick = true;
        DiceClicked = false;
        resetTimevals = true;
    }

    /// <summary>
    /// position (the node the roll starts from) and dice are written before rolls: the opponent takes
    /// a higher rolls as a new roll and reads that roll's own start and dice.
    /// </summary>
    void WriteRoll(int dice)
    {
        Player1checknumber++;
        room.Child("Players").Child(playerplace).Child("position").SetValueAsync(PathFollowingOnline.Player1CurrentNode);
        room.Child("Players").Child(playerplace).Child("dice").SetValueAsync(dice);
        room.Child("Players").Child(playerplace).Child("rolls").SetValueAsync(Player1checknumber);
    }

    /// <summary>
    /// After 0.65 s this publishes ActualValue as CurrentDiceValue, hands it to PathFollowingOnline as
    /// tempDicep1 and writes it to the room, once per roll.
    /// </summary>
    IEnumerator diceMoveOff()
    {
        diceapplied = false;
        yield return new WaitForSeconds(0.65f);
        if (DiceClicked && userturn && AllowDiceClick && !diceapplied)
        {
            CurrentDiceValue = ActualValue;
            PathFollowingOnline.tempDicep1 = CurrentDiceValue;
            diceapplied = true;
            DiceClicked = false;
            WriteRoll(CurrentDiceValue);
        }
    }

    public void GetRandomNumber()
    {
        StartCoroutine(diceMoveOff());
        // Faces 1, 2, 3, 4 and 6, as in DiceScript.
        newValue = Random.Range(0, 5);
        if (newValue == 0)
        {
            sr.sprite = one;
            ActualValue = 1;
        }
        else if (newValue == 1)
        {
            sr.sprite = two;
            ActualValue = 2;
        }
        else if (newValue == 2)
        {
            sr.sprite = three;
            ActualValue = 3;
        }
        else if (newValue == 3)
        {
            sr.sprite = four;
            ActualValue = 4;
        }
        else if (newValue == 4)
        {
            sr.sprite = six;
            ActualValue = 6;
        }
    }
}

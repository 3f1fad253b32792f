/*
 * Runs the offline dice turn cycle from static flags that GameManagement and SceneManagement also
 * read and write. Update slides the dice to the side whose turn it is, runs that side's clock once
 * the dice arrives, and hands the turn over after 10 s with no value. The user's roll starts when
 * GameManagement.DiceTurn sets DiceClicked, while the opponent's starts by itself. In both cases
 * GetRandomNumber picks a face and diceMoveOff later publishes it and passes it to PathFollowing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Local dice turns. User and opponent alternate, each with a 10-second limit shown on
/// Playerslider. CurrentDiceValue == 0 means the current side has not rolled yet.
/// </summary>
public class DiceScript : MonoBehaviour
{
    public GameObject DiceObject;
    public GameObject PlayerDiceLocation;
    public GameObject OpponentDiceLocation;


    /// <summary>
    /// Lerp fraction per frame: at 60 fps, 0.0167 × 24 ≈ 0.4, so each frame covers about 40 percent
    /// of the remaining gap. A frame of about 0.042 s or longer gives 1 or more, and the dice snaps
    /// into place.
    /// </summary>
    float Timer;
    public float MoveSpeed = 24.0f;

    public static int CurrentDiceValue = 0;

    public static int Player1checknumber = 0;
    public static int Player2checknumber = 0;
    bool CR_running = true;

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
    bool p1repeatmove;
    bool p2repeatmove;

    /// <summary>
    /// Image on the scene object named btnDice; rolled face sprites go here, while the spin sprite
    /// goes on DiceObject's Image.
    /// </summary>
    Image sr;

    int newValue = 0;
    int ActualValue = 0;

    public float Playertime = 0;
    public static bool resetTimevals = false;


    // Start is called before the first frame update
    void Start()
    {
        PathFollowing.Player1CurrentNode = 0;
        PathFollowing.Player2CurrentNode = 0;
        PathFollowing.Player1Ladder = 0;
        PathFollowing.Player2Ladder = 0;
        PathFollowing.Player1Snakes = 0;
        PathFollowing.Player2Snakes = 0;


        // Found by scene object name, so objects called btnDice, PlayerScore and OpponentScore
        // must exist when the scene starts or these lookups throw.
        sr = GameObject.Find("btnDice").GetComponent<Image>();

        playerText = GameObject.Find("PlayerScore").GetComponent<Text>();
        opponentText = GameObject.Find("OpponentScore").GetComponent<Text>();
        PathFollowing.GameOver = false;
        GameManagement.OnlineMode = false;
        Playerslider.maxValue = 10;
        Playerslider.minValue = 0;
        AllowDiceClick = true;
    }

    // Update is called once per frame
    void Update()
    {
        ///reset the time values
        if (resetTimevals) 
        {
            Playerslider.value = 0;
            Playertime = 0;
            resetTimevals = false;
        }


        //Player1Start when move to opponent
        if (CurrentDiceValue == 0 && userturn)
        {

            DiceObject.GetComponent<Image>().sprite = spinimage;
            Timer = Time.deltaTime * MoveSpeed;
            // Unity's Vector3 comparison is approximate, so this ends once the dice is within a
            // tiny distance. Until then the clock is held at zero and DiceClicked is forced false,
            // so the 10 seconds start only on arrival and a click made during the slide is
            // dropped.
            if (DiceObject.transform.position != PlayerDiceLocation.transform.position)//
            {
                Playerslider.value = 0;
                Playertime = 0;
                DiceClicked = false;
                DiceObject.GetComponent<Button>().interactable = true;
                DiceObject.transform.position = Vector3.Lerp(DiceObject.transform.position, PlayerDiceLocation.transform.position, Timer);


            }

            Playertime += Time.deltaTime;
            Playerslider.value = Playertime;
            if (Playertime >= 10)
            {

                // CurrentDiceValue stays 0 and opponentTurn becomes true, so the opponent block
                // below already runs in this same frame.
                userturn = false;
                DiceObject.GetComponent<Button>().interactable = false;
                Playerslider.value = 0;
                Playertime = 0;
                userturn = false;
                opponentTurn = true;
                CurrentDiceValue = 0;
            }
        }
        //Player1End

        //OpponentPart1Start
        if (CurrentDiceValue == 0 && opponentTurn)
        {
            DiceObject.GetComponent<Image>().sprite = spinimage;
            Timer = Time.deltaTime * MoveSpeed;
            if (DiceObject.transform.position != OpponentDiceLocation.transform.position)
            {
                Playerslider.value = 0;
                Playertime = 0;
                // The opponent's roll needs no click. AllowDiceClick false keeps the user's button
                // handler out and also selects the tempDicep2 hand-over in diceMoveOff.
                DiceClicked = true;
                AllowDiceClick = false;
                DiceObject.GetComponent<Button>().interactable = false;
                DiceObject.transform.position = Vector3.Lerp(DiceObject.transform.position, OpponentDiceLocation.transform.position, Timer);
            }

            Playertime += Time.deltaTime;
            Playerslider.value = Playertime;
            if (Playertime >= 10)
            {

                userturn = false;
                DiceObject.GetComponent<Button>().interactable = false;
                Playerslider.value = 0;
                Playertime = 0;
                opponentTurn = false;
                userturn = true;
                CurrentDiceValue = 0;
            }
        }
        //OpponentPart1End

        //Player1part2
        if (DiceClicked && userturn && !opponentTurn && CurrentDiceValue == 0)
        {
            GetRandomNumber();
        }//Player1part2end

        //OpponentPart2Start
        if (DiceClicked && !userturn && opponentTurn && CurrentDiceValue == 0)
        {
            GetRandomNumber();
        }
        //OpponentPart2End
    }

    /// <summary>
    /// After 0.65 s this publishes ActualValue as CurrentDiceValue and passes it to PathFollowing as
    /// tempDicep1 or tempDicep2, depending on whose turn it is. diceapplied limits that hand-over
    /// to once.
    /// </summary>
    IEnumerator diceMoveOff()
    {
        diceapplied = false;

        CR_running = true;
        yield return new WaitForSeconds(0.65f);
        CR_running = false;
        if (DiceClicked && !CR_running)
        {
            // The value is published even if neither hand-over branch matches. Each branch needs
            // its side's turn flag together with the matching AllowDiceClick value.
            CurrentDiceValue = ActualValue;
            if (userturn && AllowDiceClick && !diceapplied)
            {
                PathFollowing.tempDicep1 = CurrentDiceValue;
                diceapplied = true;
                DiceClicked = false;
            }
            else if (opponentTurn && !AllowDiceClick && !diceapplied)
            {
                PathFollowing.tempDicep2 = CurrentDiceValue;
                diceapplied = true;
                DiceClicked = false;
            }
        }

    }

    /// <summary>
    /// The coroutine starts before the face is picked but reads ActualValue only after its wait.
    /// Example: newValue 2 shows sprite three and sets ActualValue 3.
    /// </summary>
    public void GetRandomNumber()
    {
        StartCoroutine(diceMoveOff());
        // The int overload excludes the upper bound, so newValue is 0 to 4. Faces map to 1, 2, 3, 4
        // and 6 (newValue 4 gives 6), so 5 is never rolled.
        newValue = Random.Range(0, 5);
        if (newValue > 4)
        {
            newValue = 0;
            ActualValue = 0;
        }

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

/*
 * Steps two board tokens along child Node objects, resolves ladders and snakes, and passes turns
 * through static flags on DiceScript. Each frame a token steps while its pending step count is
 * above 0. Once that count is 0 and the roll value is still nonzero, its landing square is
 * checked. A jump square sets a new square and starts a slide through p1action or p2action; when
 * the slide ends, a ladder grants another roll and a snake passes the turn, while a plain square
 * passes it after a coroutine delay. Square numbers and flags are static, so Awake and Start reset
 * the per-game ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Expects an AudioSource on the same GameObject for PlaySound, and Node components in its children
/// as the board squares; the player tokens, clips and dice object are public fields that nothing
/// here assigns.
/// </summary>
public class PathFollowing : MonoBehaviour
{
    /// <summary>
    /// Player 1's square number, with 0 as the start; square n is drawn at PathNode[n - 1]. It is
    /// static so other scripts can read it, and because static values outlive a scene load, Awake
    /// and Start set it back to 0.
    /// </summary>
    public  static  int Player1CurrentNode = 0;
    /// <summary>
    /// Board squares in the order GetComponentsInChildren returns them, which is depth-first
    /// hierarchy order, so the child order decides which world position each square index means.
    /// </summary>
    Node[] PathNode;
    /// <summary>
    /// True from the start of a delay coroutine until its wait ends, and read only by
    /// GetHalfseconddelay. Both the 2-second and the 1-second coroutines write it, so a pending
    /// 2-second wait can also hold off a new hand-off.
    /// </summary>
    bool CR_running;

    public GameObject Player1;
    public GameObject Player2;
    /// <summary>
    /// Scales Timer, which only the jump slides after a ladder or snake use; square-by-square
    /// walking uses a fixed factor of 16 instead. At 60 frames per second, 11 × 0.0167 ≈ 0.18, so
    /// each frame closes about 18% of the remaining gap.
    /// </summary>
    public float MoveSpeed = 11f;
    /// <summary>
    /// Lerp fraction for the slides. It is recomputed near the end of Update, so the slide code
    /// earlier in Update uses the previous frame's value, and it starts at 0.
    /// </summary>
    float Timer;
    /// <summary>
    /// World position that player 1's token is moving toward, set from PathNode by CheckNode or by
    /// the slide code; static, so every instance shares it.
    /// </summary>
    static Vector3 CurrentPositionHolder;
    static Vector3 CurrentPositionHolderP2;
    /// <summary>
    /// Player 2's square number, with the same PathNode[n - 1] drawing rule and the same resets as
    /// Player1CurrentNode.
    /// </summary>
    public static int Player2CurrentNode = 0;

    public AudioClip ticksound;
    public AudioClip systurnComplete;

    public AudioClip player1lader;
    public AudioClip player1snake;

    public AudioClip player2LadderSound;
    public AudioClip player2SnakeSound;

    /// <summary>
    /// Set once a player's square reaches 131, after which Update calls SceneManager.LoadScene
    /// every frame while it stays true. It is reset in Awake and Start because a static value would
    /// otherwise carry into a reloaded game scene.
    /// </summary>
    public static bool GameOver = false;

    /// <summary>
    /// Per-player counts of ladder climbs and snake drops, raised by one in each jump case; Awake
    /// and Start leave them untouched.
    /// </summary>
    public static int Player1Ladder;
    public static int Player2Ladder;
    public static int Player1Snakes;
    public static int Player2Snakes;

    /// <summary>
    /// Set by a jump case to make Update slide the token straight to its new square instead of
    /// stepping; Update clears it once the token arrives.
    /// </summary>
    public static bool p1action;
    public static bool p2action;

    /// <summary>
    /// Chosen by the jump case: true for a ladder, so the player keeps the turn after the slide,
    /// and false for a snake, so the turn passes. Update reads and clears it when the slide ends.
    /// </summary>
    public static bool p1repeat;
    public static bool p2repeat;
    /// <summary>
    /// Squares left to walk for player 1 in the current roll. This class only resets it to 0 or
    /// decrements it, so a walk starts only when code outside this class sets it above 0;
    /// tempDicep2 does the same for player 2.
    /// </summary>
    public static int tempDicep1;
    public static int tempDicep2;
    /// <summary>
    /// Its Button is made clickable again when player 1 climbs a ladder, so this object needs a
    /// Button component.
    /// </summary>
    public GameObject PlayerDice;
    private float VolumeSliderGet;

    /// <summary>
    /// Resets the static game state when the object loads, before any Start method in the scene can
    /// read values left over from an earlier game in the same run.
    /// </summary>
    public void Awake()
    {
        tempDicep2 = 0;
        tempDicep1 = 0;
        GameOver = false;
        Player1CurrentNode = 0;
        Player2CurrentNode = 0;
    }

    #region DeclareVariables
    /// <summary>
    /// Squares after which the roller keeps the turn: the ten ladder bottoms plus 132. The two
    /// VerifyCheckBoxsForRepeatDice methods test against it.
    /// </summary>
    List<int> RepeatDice = new List<int> { 132, 16, 19, 30, 41, 52, 63, 65, 74, 79, 87};

    /// <summary>
    /// Every square that needs a lookup after a walk: 132, the ten ladder bottoms and the thirteen
    /// snake heads. A square missing here is treated as plain even if a switch has a case for it,
    /// so a new ladder or snake must be added here and in both switches.
    /// </summary>
    List<int> Needtotakeaction = new List<int> { 132, 16, 19, 30, 41, 52, 63, 65, 74, 79, 87, 17, 26, 43, 47, 55, 59, 75, 97, 106, 111, 113, 119, 121 };
    #endregion


    // Use this for initialization
    void Start()
    {
        // Repeats the Awake resets. Start also fills PathNode, so the CheckNode calls below must
        // come after that line or PathNode is still null.
        tempDicep2 = 0;
        tempDicep1 = 0;
        GameOver = false;
        Player1CurrentNode = 0;
        Player2CurrentNode = 0;
        // Path Holds Nodes
        PathNode = GetComponentsInChildren<Node>();
        // Aims both holders at PathNode[0], so the first step of each player's first roll ends
        // there.
        CheckNode();
        CheckNodeP2();
    }

    /// <summary>
    /// Points CurrentPositionHolder at the PathNode entry whose index equals player 1's square,
    /// which is one square ahead of where the token is drawn.
    /// </summary>
    void CheckNode()
	{
        // Leaves the holder unchanged past 132 so the index stays within the squares this code
        // uses; PathNode needs at least 133 entries to cover squares 0 to 132.
        if (Player1CurrentNode <= 132)
        {
            // Current Position = PathMode Position
            CurrentPositionHolder = PathNode[Player1CurrentNode].transform.position;
        }
    }
    /// <summary>
    /// Player 2 counterpart of CheckNode, writing CurrentPositionHolderP2 from Player2CurrentNode.
    /// </summary>
    void CheckNodeP2()
    {
        if (Player2CurrentNode <= 132)
        {
            // Current Position = PathMode Position
            CurrentPositionHolderP2 = PathNode[Player2CurrentNode].transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Applies the saved volume to all audio every frame, falling back to 0.3 when the
        // "soundVolume" key has never been saved.
        AudioListener.volume = PlayerPrefs.GetFloat("soundVolume",0.3f);
        // Slide after a jump: each frame the target is recomputed from the new square and the
        // token eases toward it, and the turn flags change only once it has arrived.
        if (p1action == true)
        {
            getAsecondDelay();
            // Square n is drawn at PathNode[n - 1], so after the ladder from 16 to 28 the token
            // slides straight from PathNode[15] to PathNode[27].
            CurrentPositionHolder = PathNode[Player1CurrentNode-1].transform.position;
            if (Player1.transform.position != CurrentPositionHolder)
            {
                // Lerp moves the token a Timer-sized fraction of the remaining distance each
                // frame, so it slows as it closes in. Unity's Vector3 comparison treats nearly
                // equal vectors as equal, which is what lets the else branch run in the end.
                Player1.transform.position = Vector3.Lerp(Player1.transform.position, CurrentPositionHolder, Timer);
               
            }
            else
            {
                // Cleared so the slide block stops running from the next frame on.
                p1action = false;
                // The holder aims at the next square again, where the next roll's first step goes.
                CheckNode();
                // Ladder: player 1 rolls again. CurrentDiceValue goes to 0 and tempDicep1 is
                // already 0, so both of Update's player-1 branches stay idle until a new roll.
                if (p1repeat == true)
                {
                    // resetTimevals is raised only on the ladder path, for either player.
                    DiceScript.resetTimevals = true;
                    p1repeat = false;
                    DiceScript.CurrentDiceValue = 0;
                    DiceScript.opponentTurn = false;
                    DiceScript.DiceClicked = false;
                    DiceScript.userturn = true;
                    DiceScript.AllowDiceClick = true;
                }
                else
                {
                    // Snake: the turn passes to player 2, and player 1's dice click is turned off.
                    p1repeat = false;
                    DiceScript.CurrentDiceValue = 0;
                    DiceScript.opponentTurn = true;
                    DiceScript.DiceClicked = true;
                    DiceScript.userturn = false;
                    DiceScript.AllowDiceClick = false;

                }
            }
        }
        // Player 2's slide, the same steps as player 1's but using CurrentPositionHolderP2 and
        // Player2CurrentNode.
        if (p2action == true)
        {

            getAsecondDelay();
            // The same n - 1 rule applies, so after the ladder from 79 to 117 the token slides to
            // PathNode[116].
            CurrentPositionHolderP2 = PathNode[Player2CurrentNode - 1].transform.position;
            if (Player2.transform.position != CurrentPositionHolderP2)
            {
                Player2.transform.position = Vector3.Lerp(Player2.transform.position, CurrentPositionHolderP2, Timer);
            }
            else
            {
                p2action = false;
                CheckNodeP2();
                
                // Ladder: player 2 keeps the turn; unlike player 1's branch, this one does not
                // touch AllowDiceClick.
                if (p2repeat == true)
                {
                    DiceScript.resetTimevals = true;
                    p2repeat = false;
                    DiceScript.CurrentDiceValue = 0;
                    DiceScript.opponentTurn = true;
                    DiceScript.DiceClicked = true;
                    DiceScript.userturn = false;
                }
                else
                {
                    // Snake: the turn returns to player 1, with its dice click enabled.
                    p2repeat = false;
                    DiceScript.opponentTurn = false;
                    DiceScript.userturn = true;
                    DiceScript.DiceClicked = false;
                    DiceScript.CurrentDiceValue = 0;
                    DiceScript.AllowDiceClick = true;
                }
            }
        }
		// Only player 1's square is tested here; player 2's finish is flagged inside its walking
		// step below. This runs before the stepping code, so a square of 131 or more reached
		// during this frame is caught on the next frame.
		if (Player1CurrentNode >= 131)
		{
			GameOver = true;
        }
		if (GameOver == true)
		{
			// Loading a scene this way replaces the current one, which is why the statics above
			// are reset in Awake and Start.
			SceneManager.LoadScene("Gameover");
        }

        // Frame-rate independent fraction: Time.deltaTime × MoveSpeed, for example 0.02 s × 11 =
        // 0.22.
        Timer = Time.deltaTime * MoveSpeed;
        // Player 1's walk: while it is player 1's turn and steps remain, the token eases toward
        // the holder, and on each arrival the square count goes up by one.
        if (DiceScript.userturn == true && tempDicep1 > 0)
        {
			
             // Arrival test, using Unity's approximate Vector3 equality.
             if (Player1.transform.position != CurrentPositionHolder)
            {
                // A fixed factor of 16 makes walking steps faster than the MoveSpeed slides. Lerp
                // clamps the fraction to 1, so with frame times of 1/16 s or longer the token
                // lands in one frame.
                Player1.transform.position = Vector3.Lerp(Player1.transform.position, CurrentPositionHolder, (Time.deltaTime * 16.00f));
                
            }
            else
            {
               if(tempDicep1 > 0)
               {
                    // Worked trace from square 5 (token on PathNode[4], holder on PathNode[5])
                    // with tempDicep1 = 2: reaching PathNode[5] gives square 6 with holder
                    // PathNode[6], and reaching PathNode[6] gives square 7, holder PathNode[7] and
                    // tempDicep1 0. The walk stops with square 7 drawn at PathNode[6].
                    Player1CurrentNode++;
                    // Check pathNode position to move
                    CheckNode();
                    tempDicep1--;
                }

                // Shows the new square number on player 1's label after each step.
                DiceScript.playerText.text = Player1CurrentNode.ToString();
            }

        }
        else if (tempDicep1 == 0 && DiceScript.userturn == true && DiceScript.CurrentDiceValue > 0)
        {
           // The walk is over, but the roll counts as unresolved while CurrentDiceValue > 0. This
           // branch runs every frame until a resolution path sets the value back to 0.
           VerifyCheckBoxsForRepeatDiceP1();
        }

        // Player 2's walk, the same as player 1's but gated on opponentTurn; here the finish check
        // runs on each step.
        if (DiceScript.opponentTurn == true && tempDicep2 > 0)
        {
            if (Player2.transform.position != CurrentPositionHolderP2)
            {
                Player2.transform.position = Vector3.Lerp(Player2.transform.position, CurrentPositionHolderP2, (Time.deltaTime * 16.00f));

            }
            else
            {

                if (tempDicep2 > 0)
                {
                    Player2CurrentNode++;
					// Player 2 reaching 131 sets GameOver at once, and the scene loads at the
					// check above on the next frame.
					if (Player2CurrentNode >= 131)
					{
						GameOver = true;
					}
                    // Check pathNode position to move
                    CheckNodeP2();
                    tempDicep2--;
                }

                // Shows player 2's new square on the opponent label after each step.
                DiceScript.opponentText.text = Player2CurrentNode.ToString();
            }

        }
        else if (tempDicep2 == 0 && DiceScript.opponentTurn == true && DiceScript.CurrentDiceValue > 0)
        {
            // Lookup for player 2 once its walk ends, repeated every frame until CurrentDiceValue
            // is back to 0.
            VerifyCheckBoxsForRepeatDiceP2();
        }
    }



    /// <summary>
    /// Resolves player 1's landing square and is called every frame while Update's lookup branch
    /// runs. On a ladder bottom or snake head it moves the square number to the jump's end, zeroes
    /// CurrentDiceValue, plays the matching sound and sets p1action so Update slides the token. A
    /// square not in Needtotakeaction starts the delayed hand-off to player 2 instead.
    /// </summary>
    public void VerifyCheckBoxforPlayer1()
    {
        // Linear search of the list by value; 132 passes this test but has no case in the switch
        // below.
        if (Needtotakeaction.Exists(x => x == Player1CurrentNode))
        {
           
                // Each case writes the destination square, updates the label, zeroes the roll,
                // re-aims the holder and plays a sound. Ladder cases also return dice control to
                // player 1 and set p1repeat; snake cases clear it.
                switch (Player1CurrentNode)
                {
                    #region Ladders
                    // Ladder table: 16→28, 19→39, 30→50, 41→61, 52→72, 63→83, 65→105, 74→94,
                    // 79→117, 87→115.
                    case 16:
                        {
                            Player1CurrentNode = 28;
                            Player1Ladder++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            // Zeroing the roll stops Update's lookup branch from the next frame
                            // on, so the jump is applied once.
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1lader);

                            DiceScript.DiceClicked = false;
                            DiceScript.userturn = true;
                            DiceScript.opponentTurn = false;
                            // Re-enables the dice button right away, before the slide ends; the
                            // end of the slide then also sets AllowDiceClick.
                            PlayerDice.GetComponent<Button>().interactable = true;
                            // Starts the slide, and p1repeat = true makes the end of the slide
                            // keep the turn with player 1.
                            p1action = true;
                            p1repeat = true;


                            break;
                        }
                    case 19:
                        {
                            Player1CurrentNode = 39;
                            Player1Ladder++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1lader);
                            DiceScript.DiceClicked = false;
                            DiceScript.userturn = true;
                            DiceScript.opponentTurn = false;
                            PlayerDice.GetComponent<Button>().interactable = true;
                            p1action = true;
                            p1repeat = true;

                            break;
                        }
                    case 30:
                        {
                            Player1CurrentNode = 50;
                            Player1Ladder++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1lader);
                            DiceScript.DiceClicked = false;
                            DiceScript.userturn = true;
                            DiceScript.opponentTurn = false;
                            PlayerDice.GetComponent<Button>().interactable = true;
                            p1action = true;
                            p1repeat = true;

                            break;
                        }
                    case 41:
                        {
                            Player1CurrentNode = 61;
                            Player1Ladder++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1lader);
                            DiceScript.DiceClicked = false;
                            DiceScript.userturn = true;
                            DiceScript.opponentTurn = false;
                            PlayerDice.GetComponent<Button>().interactable = true;
                            p1action = true;
                            p1repeat = true;

                            break;
                        }
                    case 52:
                        {
                            Player1CurrentNode = 72;
                            Player1Ladder++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1lader);
                            DiceScript.DiceClicked = false;
                            DiceScript.userturn = true;
                            DiceScript.opponentTurn = false;
                            PlayerDice.GetComponent<Button>().interactable = true;
                            p1action = true;
                            p1repeat = true;

                            break;
                        }
                    case 63:
                        {
                            Player1CurrentNode = 83;
                            Player1Ladder++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1lader);
                            DiceScript.DiceClicked = false;
                            DiceScript.userturn = true;
                            DiceScript.opponentTurn = false;
                            PlayerDice.GetComponent<Button>().interactable = true;
                            p1action = true;
                            p1repeat = true;

                            break;
                        }
                    case 65:
                        {
                            Player1CurrentNode = 105;
                            Player1Ladder++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1lader);
                            DiceScript.DiceClicked = false;
                            DiceScript.userturn = true;
                            DiceScript.opponentTurn = false;
                            PlayerDice.GetComponent<Button>().interactable = true;
                            p1action = true;
                            p1repeat = true;

                            break;
                        }
                    case 74:
                        {
                            Player1CurrentNode = 94;
                            Player1Ladder++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1lader);
                            DiceScript.DiceClicked = false;
                            DiceScript.userturn = true;
                            DiceScript.opponentTurn = false;
                            PlayerDice.GetComponent<Button>().interactable = true;
                            p1action = true;
                            p1repeat = true;

                            break;
                        }
                    case 79:
                        {
                            Player1CurrentNode = 117;
                            Player1Ladder++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1lader);
                            DiceScript.DiceClicked = false;
                            DiceScript.userturn = true;
                            DiceScript.opponentTurn = false;
                            PlayerDice.GetComponent<Button>().interactable = true;
                            p1action = true;
                            p1repeat = true;

                            break;
                        }
                    case 87:
                        {
                            Player1CurrentNode = 115;
                            Player1Ladder++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1lader);
                            DiceScript.DiceClicked = false;
                            DiceScript.userturn = true;
                            DiceScript.opponentTurn = false;
                            PlayerDice.GetComponent<Button>().interactable = true;
                            p1action = true;
                            p1repeat = true;

                            break;
                        }
                    #endregion

                    #region Snakes
                    // Snake table: 17→6, 26→3, 43→21, 47→25, 55→33, 59→8, 75→10, 97→73, 106→1,
                    // 111→89, 113→109, 119→95, 121→99. Snake cases leave the turn flags alone; the
                    // turn passes when the slide ends.
                    case 17:
                        {
                            Player1CurrentNode = 6;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    case 26:
                        {
                            Player1CurrentNode = 3;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    case 43:
                        {
                            Player1CurrentNode = 21;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    case 47:
                        {
                            Player1CurrentNode = 25;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    case 55:
                        {
                            Player1CurrentNode = 33;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    case 59:
                        {
                            Player1CurrentNode = 8;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    case 75:
                        {
                            Player1CurrentNode = 10;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    case 97:
                        {
                            Player1CurrentNode = 73;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    case 106:
                        {
                            Player1CurrentNode = 1;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    case 111:
                        {
                            Player1CurrentNode = 89;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    case 113:
                        {
                            Player1CurrentNode = 109;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    case 119:
                        {
                            Player1CurrentNode = 95;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    case 121:
                        {
                            Player1CurrentNode = 99;
                            Player1Snakes++;
                            DiceScript.playerText.text = Player1CurrentNode.ToString();
                            DiceScript.CurrentDiceValue = 0;
                            CheckNode();
                            PlaySound(player1snake);
                            p1action = true;
                            p1repeat = false;

                            break;
                        }
                    #endregion
                }
            
            // Called after the switch for every listed square, with DiceScript.CurrentDiceValue as
            // it stands at that point.
            player1Addpositions(DiceScript.CurrentDiceValue);
        }
        else
        {

            // Plain square: start the delayed hand-off of the turn to player 2.
            GetHalfseconddelay();

        }

     
    }
    /// <summary>
    /// Holds CR_running true for 2 seconds; getAsecondDelay starts it on each frame of a jump
    /// slide.
    /// </summary>
    IEnumerator waitforasecond()
	{
        CR_running = true;
        yield return new WaitForSeconds(2);
        CR_running = false;
    }
    /// <summary>
    /// Each call starts its own coroutine, with no CR_running check.
    /// </summary>
    public void getAsecondDelay()
    {
        StartCoroutine(waitforasecond());
    }

    /// <summary>
    /// After a 1-second wait, hands the turn from player 1 to player 2.
    /// </summary>
    IEnumerator waitforaMoment()
    {
        CR_running = true;
        yield return new WaitForSeconds(1);
        CR_running = false;
        if (CR_running != true)
        {
            // Zeroing the roll also stops Update's lookup branch from calling
            // VerifyCheckBoxforPlayer1 again.
            DiceScript.CurrentDiceValue = 0;
            DiceScript.userturn = false;
            DiceScript.opponentTurn = true;
            DiceScript.AllowDiceClick = false;
            DiceScript.DiceClicked = true;
            DiceScript.diceapplied = false;
        }
    }
    /// <summary>
    /// If a 2-second slide wait is still pending, the flag is already true and no hand-off starts
    /// until it clears.
    /// </summary>
    public void GetHalfseconddelay()
    {
        // Called every frame while player 1 stands on a plain square: one hand-off is started.
        if (!CR_running)
        {
            StartCoroutine(waitforaMoment());
        }
    }

    /// <summary>
    /// Maps a square number through the same jump offsets as VerifyCheckBoxforPlayer1, changing
    /// only its parameter: 16 + 12 = 28, 65 + 40 = 105, 106 − 105 = 1. When a jump changes, keep
    /// these offsets in step with the destinations there and in player2Addpositions.
    /// </summary>
    public void player1Addpositions(int Player1CheckNumber)
	{

        switch (Player1CheckNumber)
        {
            #region Ladders
            case 16:
                {
                    Player1CheckNumber = Player1CheckNumber + 12;
                    break;
                }
            case 19:
                {
                    Player1CheckNumber = Player1CheckNumber + 20;
                    break;
                }
            case 30:
                {
                    Player1CheckNumber = Player1CheckNumber + 20;
                    break;
                }
            case 41:
                {
                    Player1CheckNumber = Player1CheckNumber + 20;
                    break;
                }
            case 52:
                {
                    Player1CheckNumber = Player1CheckNumber + 20;
                    break;
                }
            case 63:
                {
                    Player1CheckNumber = Player1CheckNumber + 20;
                    break;
                }
            case 65:
                {
                    Player1CheckNumber = Player1CheckNumber + 40;
                    break;
                }
            case 74:
                {
                    Player1CheckNumber = Player1CheckNumber + 20;
                    break;
                }
            case 79:
                {
                    Player1CheckNumber = Player1CheckNumber + 38;
                    break;
                }
			case 87:
				{
					Player1CheckNumber = Player1CheckNumber + 28;
					break;
				}
			#endregion

			#region Snakes
			// Snake offsets subtract head minus tail, for example 59 − 51 = 8 and 75 − 65 = 10.
			case 17:
                {
                    Player1CheckNumber = Player1CheckNumber - 11;
                    break;
                }
            case 26:
                {
                    Player1CheckNumber = Player1CheckNumber - 23;
                    break;
                }
            case 43:
                {
                    Player1CheckNumber = Player1CheckNumber - 22;
                    break;
                }
            case 47:
                {
                    Player1CheckNumber = Player1CheckNumber - 22;
                    break;
                }
            case 55:
                {
                    Player1CheckNumber = Player1CheckNumber - 22;
                    break;
                }
            case 59:
                {
                    Player1CheckNumber = Player1CheckNumber  - 51;
                    break;
                }
            case 75:
                {
                    Player1CheckNumber = Player1CheckNumber - 65;
                    break;
                }
            case 97:
                {
                    Player1CheckNumber = Player1CheckNumber - 24;
                    break;
                }
            case 106:
                {
                    Player1CheckNumber = Player1CheckNumber - 105;
                    break;
                }
            case 111:
                {
                    Player1CheckNumber = Player1CheckNumber - 22;
                    break;
                }

            // For Player1 position is checking.
            case 113:
                {
                    Player1CheckNumber = Player1CheckNumber - 4;
                    break;
                }            
            case 119:
                {
                    Player1CheckNumber = Player1CheckNumber - 24;
                    break;
                }
            case 121:
                {
                    Player1CheckNumber = Player1CheckNumber - 22;
                    break;
                }
                #endregion
        }
    }

  
    /// <summary>
    /// Runs the square lookup first, then checks RepeatDice against the square as it now stands,
    /// giving player 1 another roll on a match.
    /// </summary>
    void VerifyCheckBoxsForRepeatDiceP1()
    {
        VerifyCheckBoxforPlayer1();
        // No jump destination is in RepeatDice, so after a jump this test fails and the end of the
        // slide decides the turn. With the current cases it matches only square 132, which stays
        // put.
        if (RepeatDice.Exists(x => x == Player1CurrentNode))
        {
            DiceScript.userturn = true;
            DiceScript.opponentTurn = false;
            DiceScript.AllowDiceClick = true;
            DiceScript.CurrentDiceValue = 0;
            DiceScript.diceapplied = false;
            DiceScript.DiceClicked = false;
        }
    }

    /// <summary>
    /// Plays a clip through the AudioSource on this GameObject. Setting a new clip and calling Play
    /// cuts off whatever that source was playing, so only one of these sounds is heard at a time.
    /// </summary>
    public void PlaySound(AudioClip soundtoplay)
    {
        GetComponent<AudioSource>().clip = soundtoplay;

        GetComponent<AudioSource>().Play();

    }

    public void PlaytickSound()
    {
    }

    /// <summary>
    /// Player 2 counterpart. On a match it keeps the turn with player 2 and sets diceapplied to
    /// true, where player 1's version sets it to false.
    /// </summary>
    void VerifyCheckBoxsForRepeatDiceP2()
    {
        VerifyCheckBoxforPlayer2();
        if (RepeatDice.Exists(x => x == Player2CurrentNode))
        {
            DiceScript.DiceClicked = false;
            DiceScript.userturn = false;
            DiceScript.opponentTurn = true;
            // diceapplied is true only on this path; every other hand-off in this class sets it
            // false.
            DiceScript.diceapplied = true;
            DiceScript.CurrentDiceValue = 0;
        }
    }

    /// <summary>
    /// Player 2 counterpart of VerifyCheckBoxforPlayer1 with the same jump table; plain squares
    /// hand the turn back to player 1 through GetHalfseconddelayforPlayer.
    /// </summary>
    public void VerifyCheckBoxforPlayer2()
    {
        if (Needtotakeaction.Exists(x => x == Player2CurrentNode))
        {
            switch (Player2CurrentNode)
            {
                #region Ladders
                // Player 2's ladder cases set only userturn and opponentTurn, leaving DiceClicked
                // and the dice button to the end of the slide.
                case 16:
                    {
                        Player2CurrentNode = 28;
                        Player2Ladder++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2LadderSound);
                        DiceScript.userturn = false;
                        DiceScript.opponentTurn = true;
                        p2action = true;
                        p2repeat = true;


                        break;
                    }
                case 19:
                    {
                        Player2CurrentNode = 39;
                        Player2Ladder++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2LadderSound);
                        DiceScript.userturn = false;
                        DiceScript.opponentTurn = true;
                        p2action = true;
                        p2repeat = true;


                        break;
                    }
                case 30:
                    {
                        Player2CurrentNode = 50;
                        Player2Ladder++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2LadderSound);
                        DiceScript.userturn = false;
                        DiceScript.opponentTurn = true;
                        p2action = true;
                        p2repeat = true;


                        break;
                    }
                case 41:
                    {
                        Player2CurrentNode = 61;
                        Player2Ladder++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2LadderSound);
                        DiceScript.userturn = false;
                        DiceScript.opponentTurn = true;
                        p2action = true;
                        p2repeat = true;


                        break;
                    }
                case 52:
                    {
                        Player2CurrentNode = 72;
                        Player2Ladder++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2LadderSound);
                        DiceScript.userturn = false;
                        DiceScript.opponentTurn = true;
                        p2action = true;
                        p2repeat = true;


                        break;
                    }
                case 63:
                    {
                        Player2CurrentNode = 83;
                        Player2Ladder++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2LadderSound);
                        DiceScript.userturn = false;
                        DiceScript.opponentTurn = true;
                        p2action = true;
                        p2repeat = true;


                        break;
                    }
                case 65:
                    {
                        Player2CurrentNode = 105;
                        Player2Ladder++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2LadderSound);
                        DiceScript.userturn = false;
                        DiceScript.opponentTurn = true;
                        p2action = true;
                        p2repeat = true;


                        break;
                    }
                case 74:
                    {
                        Player2CurrentNode = 94;
                        Player2Ladder++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2LadderSound);
                        DiceScript.userturn = false;
                        DiceScript.opponentTurn = true;
                        p2action = true;
                        p2repeat = true;


                        break;
                    }
                case 79:
                    {
                        Player2CurrentNode = 117;
                        Player2Ladder++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2LadderSound);
                        DiceScript.userturn = false;
                        DiceScript.opponentTurn = true;
                        p2action = true;
                        p2repeat = true;


                        break;
                    }
                case 87:
                    {
                        Player2CurrentNode = 115;
                        Player2Ladder++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2LadderSound);
                        DiceScript.userturn = false;
                        DiceScript.opponentTurn = true;
                        p2action = true;
                        p2repeat = true;


                        break;
                    }
                #endregion

                #region Snakes
                // Snake cases mirror player 1's: the square moves down, and p2repeat = false makes
                // the end of the slide pass the turn to player 1.
                case 17:
                    {
                        Player2CurrentNode = 6;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                case 26:
                    {
                        Player2CurrentNode = 3;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                case 43:
                    {
                        Player2CurrentNode = 21;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                case 47:
                    {
                        Player2CurrentNode = 25;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                case 55:
                    {
                        Player2CurrentNode = 33;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                case 59:
                    {
                        Player2CurrentNode = 8;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                case 75:
                    {
                        Player2CurrentNode = 10;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                case 97:
                    {
                        Player2CurrentNode = 73;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                case 106:
                    {
                        Player2CurrentNode = 1;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                case 111:
                    {
                        Player2CurrentNode = 89;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                case 113:
                    {
                        Player2CurrentNode = 109;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                case 119:
                    {
                        Player2CurrentNode = 95;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                case 121:
                    {
                        Player2CurrentNode = 99;
                        Player2Snakes++;
                        DiceScript.opponentText.text = Player2CurrentNode.ToString();
                        DiceScript.CurrentDiceValue = 0;
                        CheckNodeP2();
                        PlaySound(player2SnakeSound);
                        p2action = true;
                        p2repeat = false;


                        break;
                    }
                    #endregion
            }

            // Called after the switch with the roll value as the matched case left it.
            player2Addpositions(DiceScript.CurrentDiceValue);
        }
        else
        {
            // Plain square: hand the turn back to player 1.
            GetHalfseconddelayforPlayer();

        }
    }

    /// <summary>
    /// After a very short wait, hands the turn to player 1, enables its dice click and plays the
    /// turn-complete sound.
    /// </summary>
    IEnumerator waitforaMomentforAplayer()
    {
        CR_running = true;
        // 0.01 s is shorter than one frame at 60 frames per second (about 0.0167 s).
        yield return new WaitForSeconds(0.01f);
        CR_running = false;
        if (CR_running != true)
        {
            DiceScript.CurrentDiceValue = 0;
            DiceScript.userturn = true;
            DiceScript.opponentTurn = false;
            DiceScript.AllowDiceClick = true;
            DiceScript.DiceClicked = false;
            DiceScript.diceapplied = false;
            PlaySound(systurnComplete);
        }
    }
    /// <summary>
    /// Starts a hand-off coroutine on every call, without the CR_running check that player 1's
    /// hand-off uses. Update keeps calling it each frame until the first coroutine zeroes
    /// CurrentDiceValue.
    /// </summary>
    public void GetHalfseconddelayforPlayer()
    {
        StartCoroutine(waitforaMomentforAplayer());
    }
    /// <summary>
    /// Player 2 counterpart of player1Addpositions with the same offsets; here too only its
    /// parameter changes.
    /// </summary>
    public void player2Addpositions(int Player2CheckNumber)
    {
        switch (Player2CheckNumber)
        {
            #region Ladders
            // Same ladder offsets as for player 1, for example 79 + 38 = 117 and 87 + 28 = 115.
            case 16:
                {
                    Player2CheckNumber = Player2CheckNumber + 12;
                    break;
                }
            case 19:
                {
                    Player2CheckNumber = Player2CheckNumber + 20;
                    break;
                }
            case 30:
                {
                    Player2CheckNumber = Player2CheckNumber + 20;
                    break;
                }
            case 41:
                {
                    Player2CheckNumber = Player2CheckNumber + 20;
                    break;
                }
            case 52:
                {
                    Player2CheckNumber = Player2CheckNumber + 20;
                    break;
                }
            case 63:
                {
                    Player2CheckNumber = Player2CheckNumber + 20;
                    break;
                }
            case 65:
                {
                    Player2CheckNumber = Player2CheckNumber + 40;
                    break;
                }
            case 74:
                {
                    Player2CheckNumber = Player2CheckNumber + 20;
                    break;
                }
            case 79:
                {
                    Player2CheckNumber = Player2CheckNumber + 38;
                    break;
                }
            case 87:
                {
                    Player2CheckNumber = Player2CheckNumber + 28;
                    break;
                }
            #endregion

            #region Snakes
            // Same snake offsets as for player 1, for example 113 − 4 = 109 and 121 − 22 = 99.
            case 17:
                {
                    Player2CheckNumber = Player2CheckNumber - 11;
                    break;
                }
            case 26:
                {
                    Player2CheckNumber = Player2CheckNumber - 23;
                    break;
                }
            case 43:
                {
                    Player2CheckNumber = Player2CheckNumber - 22;
                    break;
                }
            case 47:
                {
                    Player2CheckNumber = Player2CheckNumber - 22;
                    break;
                }
            case 55:
                {
                    Player2CheckNumber = Player2CheckNumber - 22;
                    break;
                }
            case 59:
                {
                    Player2CheckNumber = Player2CheckNumber - 51;
                    break;
                }
            case 75:
                {
                    Player2CheckNumber = Player2CheckNumber - 65;
                    break;
                }
            case 97:
                {
                    Player2CheckNumber = Player2CheckNumber - 24;
                    break;
                }
            case 106:
                {
                    Player2CheckNumber = Player2CheckNumber - 105;
                    break;
                }
            case 111:
                {
                    Player2CheckNumber = Player2CheckNumber - 22;
                    break;
                }
            case 113:
                {
                    Player2CheckNumber = Player2CheckNumber - 4;
                    break;
                }
            case 119:
                {
                    Player2CheckNumber = Player2CheckNumber - 24;
                    break;
                }
            case 121:
                {
                    Player2CheckNumber = Player2CheckNumber - 22;
                    break;
                }
                #endregion
        }
    }
}

/*
 * Moves two pawns along a board made of child Node components, driving them one square per arrival
 * from Update. Most state is static and shared with DiceScriptOnline: the turn flags and the dice
 * value are read from there, the step counts tempDicep1 and tempDicep2 are spent here, and this
 * class writes move-done flags and the shown node numbers back. A pawn whose node counter is n
 * stands at PathNode[n - 1], while CheckNode and CheckNodeP2 aim each position holder at
 * PathNode[n], the next square to walk onto. When a roll's steps run out, the VerifyCheckBox
 * methods move a pawn on a ladder or snake square to its target, count the jump and animate it,
 * and a RepeatDice match hands Player 1 another roll. A node of 131 or more loads the Gameover
 * scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PathFollowingOnline : MonoBehaviour
{

    /// <summary>
    /// Shared flags: the pawn-moved flags are cleared on each step, isOpponentPawnMoved is set once
    /// Player 2's move or jump has finished, and DiceRepeat records whether Player 1 was given
    /// another roll.
    /// </summary>
    public static bool isPawnmoved = false, isOpponentPawnMoved, DiceRepeat;
    /// <summary>
    /// Board squares in the hierarchy order returned by GetComponentsInChildren, so child order in
    /// the scene sets the path. Square n is PathNode[n - 1].
    /// </summary>
    Node[] PathNode;
    /// <summary>
    /// Written by both delay coroutines while they wait; only waitforaMomentforAplayer reads it.
    /// </summary>
    private bool CR_running = false;

    public GameObject Player1;
    public GameObject Player2;

    public float PawnMoveSpeed = 10f;

    float Timer;

    /// <summary>
    /// Targets the pawns are lerped toward. Because they are static, Start has CheckNode reset them
    /// for each new board.
    /// </summary>
    static Vector3 CurrentPositionHolder, CurrentPositionHolderP2;
    /// <summary>
    /// Squares reached so far, starting at 0 before the first step. A value of 131 or more ends the
    /// game.
    /// </summary>
    public static int Player1CurrentNode = 0, Player2CurrentNode = 0;



    public AudioClip ticksound;
    public AudioClip systurnComplete;
    public AudioClip player1lader;
    public AudioClip player1snake;
    public AudioClip player2LadderSound;
    public AudioClip player2SnakeSound;
    public static bool GameOver;

    /// <summary>
    /// Number of ladders climbed and snakes hit, each raised once per jump in the VerifyCheckBox
    /// methods.
    /// </summary>
    public static int Player1Ladder, Player2Ladder, Player1Snakes, Player2Snakes;

    /// <summary>
    /// Set when a jump is pending. While it is true, Update lerps that pawn toward PathNode[n - 1]
    /// of its new node.
    /// </summary>
    public static bool p1action, p2action;
 
    /// <summary>
    /// Set true by ladder jumps only.
    /// </summary>
    public static bool p1repeat, p2repeat;
    /// <summary>
    /// When set, the next Update snaps both pawns straight onto their current squares without
    /// stepping, then clears the flag.
    /// </summary>
    public static bool adjustPawn;

    /// <summary>
    /// Steps left in the current roll. Update spends one each time the pawn reaches its holder.
    /// </summary>
    public static int tempDicep1 = 0, tempDicep2 = 0;
    public GameObject PlayerDice;
    float VolumeSliderGet;
    public static bool P1MoveCompleted;

    /// <summary>
    /// Player 1's node is tested against this list after any jump, and a match hands the roll back
    /// to Player 1. All entries except 132 are also ladder squares in the jump switches.
    /// </summary>
    List<int> RepeatDice = new List<int>()
    {
         132, 16, 19, 30, 41, 52, 63, 65, 74, 79, 87
    };


    /// <summary>
    /// Ladder and snake squares: the first eleven entries are those of RepeatDice, and the rest are
    /// snake squares. Membership decides whether the jump switch in either VerifyCheckBox method
    /// runs.
    /// </summary>
    List<int> Needtotakeaction = new List<int>()
    {
       132, 16, 19, 30, 41, 52, 63, 65, 74, 79, 87,17, 26, 43, 47, 55, 59, 75, 97, 106, 111, 113, 119, 121
};

    void Awake()
    {
        // Static fields keep their values across scene loads, so the counters and GameOver are
        // zeroed here and again in Start before a new match.
        GameOver = false;
  Player1CurrentNode = 0; Player2CurrentNode = 0; tempDicep1 = 0; tempDicep2 = 0;
    }
    void Start()
    {
        tempDicep1 = 0; tempDicep2 = 0;
        Player1CurrentNode = 0; Player2CurrentNode = 0;
        GameOver = false;
        // Must be collected before CheckNode, which indexes it.
        PathNode = GetComponentsInChildren<Node>();
        // With both nodes at 0, the holders aim at PathNode[0], so the first step of a roll moves
        // a pawn onto square 1.
        CheckNode();
        CheckNodeP2();
    }
    void CheckNode()
    {
        // Caps the index at 132, so PathNode needs at least 133 entries; beyond that, the holder
        // keeps its last target.
        if (Player1CurrentNode <= 132)
        {
            CurrentPositionHolder = PathNode[Player1CurrentNode].transform.position;
        }
    }
    void CheckNodeP2()
    {
        if (Player2CurrentNode <= 132)
        {
            CurrentPositionHolderP2 = PathNode[Player2CurrentNode].transform.position;
        }
    }
    void Update()
    {
        // Once the player has left the room, movement, game-over checks and jump handling all
        // stop.
        if (DiceScriptOnline.leftTheRoom) return; 
        // The volume is reread from preferences every frame, and defaults to 0.3 when unset.
        AudioListener.volume = PlayerPrefs.GetFloat("soundVolume", 0.3f);
        if (adjustPawn)
        {
            adjustPawn = false;
            // Needs both node counters to be at least 1, since PathNode[n - 1] is read for each
            // pawn.
            CurrentPositionHolderP2 = PathNode[Player2CurrentNode-1].transform.position;
            if (Player2.transform.position != CurrentPositionHolderP2)
            {
                Player2.transform.position = CurrentPositionHolderP2;


            }
            CurrentPositionHolder = PathNode[Player1CurrentNode-1].transform.position;
            if (Player1.transform.position != CurrentPositionHolder)
            {
                Player1.transform.position = CurrentPositionHolder;
            }
            DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
            DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
            // Each holder then aims at the pawn's next square, where its next step goes.
            CheckNode();
            CheckNodeP2();

        }

        if (p1action)
        {
            // VerifyCheckBoxforPlayer1 has already written the jump target into the node, so the
            // target is recomputed from it each frame until the pawn arrives.
            CurrentPositionHolder = PathNode[Player1CurrentNode-1].transform.position;
            if (Player1.transform.position != CurrentPositionHolder)
            {
                // Each frame the pawn closes a share of the remaining gap set by deltaTime * 12.
                // Unity's approximate Vector3 equality is what eventually lets the pawn count as
                // arrived.
                Player1.transform.position = Vector3.Lerp(Player1.transform.position, CurrentPositionHolder, Time.deltaTime * 12f);

            }
            else
            {
                // The jump animation has finished, so Player 1's move is reported complete, and the
                // holder aims at the next square again.
                p1action = false;
                CheckNode();
                // Both branches report the move complete. Only the else branch writes p1repeat,
                // and there it is already false, so a ladder's true value stays set.
                if (p1repeat)
                {
                    P1MoveCompleted = true;
                  
                }
                else
                {
                    p1repeat = false;
                    P1MoveCompleted = true;
                }
            }
        }
        if (p2action)
        {
            // Player 2's pending jump works the same way but reports through isOpponentPawnMoved,
            // and it does not call CheckNodeP2 on arrival.
            CurrentPositionHolderP2 = PathNode[Player2CurrentNode-1].transform.position;
            if (Player2.transform.position != CurrentPositionHolderP2)
            {
                Player2.transform.position = Vector3.Lerp(Player2.transform.position, CurrentPositionHolderP2, Time.deltaTime * 12f);

            }
            else
            {
                p2action = false;
                if (p2repeat)
                {
                    isOpponentPawnMoved = true;
                }
                else
                {
                    isOpponentPawnMoved = true;
                    p2repeat = false;
               }

            }
        }

        // Only Player 1's node is checked here; Player 2's is checked as each step is taken below.
        if (Player1CurrentNode >= 131)
        {
            GameOver = true;
        }
        if (GameOver)
        {
            // The multiplayer flag is set before the scene load on every frame that GameOver
            // holds.
            SceneLoaderwithMessage.multiplayerGameOver = true;
            SceneManager.LoadScene("Gameover");
        }
        Timer = Time.deltaTime * PawnMoveSpeed;

        // Player 1's step loop: while steps remain, lerp toward the holder, and on arrival count
        // one square and aim at the next.
        if (DiceScriptOnline.userturn && tempDicep1 > 0)
        {

            if (Player1.transform.position != CurrentPositionHolder)
            {
                Player1.transform.position = Vector3.Lerp(Player1.transform.position, CurrentPositionHolder, Time.deltaTime * 12f);

            }
            else
            {
                if (tempDicep1 > 0)
                {

                    isPawnmoved = false;

                    // Example: node 4, holder PathNode[4], tempDicep1 3. Three arrivals leave node
                    // 7 with the pawn on PathNode[6], the holder at PathNode[7] and tempDicep1 at
                    // 0.
                    Player1CurrentNode++;
                    CheckNode();

                    tempDicep1--;


                }
                // Runs on every arrival frame, so the shown number follows each step as it is
                // taken.
                DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();

               
            }
        }

        else if (tempDicep1 == 0 && DiceScriptOnline.userturn && DiceScriptOnline.CurrentDiceValue > 0)

        {
            // Runs on every frame that the roll is spent, it is still this player's turn and the
            // dice value is positive, not just once.
            VerifyCheckBoxsForRepeatDiceP1();
        }


        // Player 2's step loop mirrors Player 1's, but it checks for game over right after each
        // increment, so a finishing step ends the game at once.
        if (DiceScriptOnline.opponentTurn && tempDicep2 > 0)
        {

            if (Player2.transform.position != CurrentPositionHolderP2)
            {
                Player2.transform.position = Vector3.Lerp(Player2.transform.position, CurrentPositionHolderP2, Time.deltaTime * 12f);

            }
            else
            {
    
            
                if (tempDicep2 > 0)
                {

                    isOpponentPawnMoved = false;

                    Player2CurrentNode++;

                    if (Player2CurrentNode >= 131)
                    {
                        GameOver = true;
                    }
                    if (GameOver)
                    {
                        SceneLoaderwithMessage.multiplayerGameOver = true;
                        SceneManager.LoadScene("Gameover");
                    }
                    CheckNodeP2();

                    tempDicep2--;


                }


                DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();


            }


        }
        else if (tempDicep2 == 0 && DiceScriptOnline.opponentTurn && DiceScriptOnline.CurrentDiceValue > 0)

        {
            // The jump check runs first, then the holder is re-aimed at the square after Player
            // 2's node, on each frame this branch runs.
            VerifyCheckBoxsForRepeatDiceP2();
            CheckNodeP2();
        }



    }


    /// <summary>
    /// Applies a ladder or snake to Player 1's landing square. A matching case rewrites the node,
    /// counts the jump, shows the new number, plays the sound and sets p1action so Update animates
    /// the jump; ladder cases also set p1repeat. A square outside Needtotakeaction reports the move
    /// complete at once.
    /// </summary>
    public void VerifyCheckBoxforPlayer1()
    {

        if (Needtotakeaction.Exists(x => x == Player1CurrentNode))

        {


            switch (Player1CurrentNode)
            {
                // The ladder cases up to 87 all follow this pattern and differ only in target: for
                // example, 16 goes to 28 and 65 goes to 105.
                case 16:

                    Player1CurrentNode = 28;
                    Player1Ladder++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    // Aims the holder at PathNode[28]; Update's p1action branch then retargets
                    // PathNode[27], where square 28 stands.
                    CheckNode();
                    PlaySound(player1lader);
                  
                    p1action = true;
                    p1repeat = true;


                   
                    break;

                case 19:
                    Player1CurrentNode = 39;
                    Player1Ladder++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1lader);
                 
                    p1action = true;

                    p1repeat = true;
                
                    break;


                case 30:

                    Player1CurrentNode = 50;
                    Player1Ladder++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1lader);
                  
                    p1action = true;


                    p1repeat = true;
              
                    break;



                case 41:

                    Player1CurrentNode = 61;
                    Player1Ladder++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1lader);
                  
                    p1action = true;


                    p1repeat = true;
              

                    break;
                case 52:

                    Player1CurrentNode = 72;
                    Player1Ladder++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1lader);
                    
                    p1action = true;


                    p1repeat = true;
              

                    break;
                case 63:

                    Player1CurrentNode = 83;
                    Player1Ladder++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1lader);
                  
                    p1action = true;


                    p1repeat = true;

                    break;

                case 65:
                    Player1CurrentNode = 105;
                    Player1Ladder++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1lader);
                    
                    p1action = true;


                    p1repeat = true;
               
                    break;

                case 74:

                    Player1CurrentNode = 94;
                    Player1Ladder++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1lader);
                  
                    p1action = true;


                    p1repeat = true;

                    break;
                case 79:

                    Player1CurrentNode = 117;
                    Player1Ladder++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1lader);
                    
                    p1action = true;


                    p1repeat = true;
                 
                    break;

                case 87:

                    Player1CurrentNode = 115;
                    Player1Ladder++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1lader);
                  
                    p1action = true;


                    p1repeat = true;
                    break;

                // The snake cases from 17 on follow the same pattern but count Player1Snakes, play
                // the snake sound and leave p1repeat untouched; for example, 106 drops to 1.
                case 17:

                    Player1CurrentNode = 6;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
                   
                    p1action = true;


                    break;

                case 26:

                    Player1CurrentNode = 3;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
                 
                    p1action = true;


                    break;
                case 43:
                    Player1CurrentNode = 21;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
            
                    p1action = true;


                    break;

                case 47:

                    Player1CurrentNode = 25;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
                    
                    p1action = true;


                    break;

                case 55:

                    Player1CurrentNode = 33;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
                    
                    p1action = true;


                    break;

                case 59:

                    Player1CurrentNode = 8;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
                   
                    p1action = true;


                    break;

                case 75:
                    Player1CurrentNode = 10;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
                  
                    p1action = true;


                    break;

                case 97:

                    Player1CurrentNode = 73;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
                    
                    p1action = true;

                    break;

                case 106:

                    Player1CurrentNode = 1;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
                   
                    p1action = true;


                    break;


                case 111:

                    Player1CurrentNode = 89;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
                  
                    p1action = true;
                    break;
                case 113:

                    Player1CurrentNode = 109;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
                   
                    p1action = true;

                    break;

                case 119:

                    Player1CurrentNode = 95;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
                    
                    p1action = true;


                    break;
                case 121:

                    Player1CurrentNode = 99;
                    Player1Snakes++;
                    DiceScriptOnline.playerText.text = Player1CurrentNode.ToString();
                    CheckNode();
                    PlaySound(player1snake);
                    
                    p1action = true;


                    break;

            }
            // Called with the dice value, after any jump has been written to the node.
            player1Addpositions(DiceScriptOnline.CurrentDiceValue);

        }
        else
        {


            // The coroutine only toggles CR_running over one second; P1MoveCompleted is set
            // immediately, not after it.
            GetHalfseconddelay();
            P1MoveCompleted = true;
        }


    }

    IEnumerator waitforaMoment()
    {
        CR_running = true;

        // Holds CR_running true for one second of scaled game time.
        yield return new WaitForSeconds(1f);

        CR_running = false;
    }
    public void GetHalfseconddelay()
    {
        StartCoroutine(waitforaMoment());
    }

    /// <summary>
    /// Shifts a square number by the jump its case encodes, for example 16 + 12 = 28 and 106 - 105
    /// = 1. Every case gives the same target as the switch in VerifyCheckBoxforPlayer1.
    /// </summary>
    public void player1Addpositions(int Player1CheckNumber)
    {



        switch (Player1CheckNumber)
        {
            case 16:
                Player1CheckNumber += 12;
                break;
            case 19:
                Player1CheckNumber += 20;
                break;
            case 30:
                Player1CheckNumber += 20;
                break;
            case 41:
                Player1CheckNumber += 20;
                break;
            case 52:
                Player1CheckNumber += 20;
                break;
            case 63:
                Player1CheckNumber += 20;
                break;
            case 65:
                Player1CheckNumber += 40;
                break;
            case 74:
                Player1CheckNumber += 20;
                break;
            case 79:
                Player1CheckNumber += 38;
                break;
            case 87:
                Player1CheckNumber += 28;
                break;
            case 17:
                Player1CheckNumber -= 11;
                break;
            case 26:
                Player1CheckNumber -= 23;
                break;
            case 43:
                Player1CheckNumber -= 22;
                break;
            case 47:
                Player1CheckNumber -= 22;
                break;
            case 55:
                Player1CheckNumber -= 22;
                break;
            case 59:
                Player1CheckNumber -= 51;
                break;
            case 75:
                Player1CheckNumber -= 65;
                break;
            case 97:
                Player1CheckNumber -= 24;
                break;
            case 106:
                Player1CheckNumber -= 105;
                break;
            case 111:
                Player1CheckNumber -= 22;
                break;
            case 113:
                Player1CheckNumber -= 4;
                break;
            case 119:
                Player1CheckNumber -= 24;
                break;
            case 121:
                Player1CheckNumber -= 22;
                break;
        }


    }


    /// <summary>
    /// Applies the jump first, then tests the node the pawn ends on. A RepeatDice match gives the
    /// turn back to Player 1 and resets the dice flags for a new roll; otherwise DiceRepeat is
    /// cleared.
    /// </summary>
    private void VerifyCheckBoxsForRepeatDiceP1()

    {
        VerifyCheckBoxforPlayer1();
        // Because the jump above has already replaced the node, this compares the destination
        // square, not the landing square.
        if (RepeatDice.Exists(x => x == Player1CurrentNode))
        {
            DiceScriptOnline.userturn = true;
            DiceScriptOnline.opponentTurn = false;
            DiceScriptOnline.AllowDiceClick = true;
            DiceScriptOnline.diceapplied = false;
            DiceScriptOnline.DiceClicked = false;
            DiceScriptOnline.resetTimevals = true;
            DiceRepeat = true;


        }
        else
        {
            DiceRepeat = false;
        }
    }


    public void PlaySound(AudioClip soundtoplay)
    {
        // One AudioSource is shared, so a new clip replaces any sound still playing and cuts it
        // off.
        GetComponent<AudioSource>().clip = soundtoplay;
        GetComponent<AudioSource>().Play();
    }
    public void PlaytickSound()
    {
      
    }

    /// <summary>
    /// Unlike Player 1's version, a RepeatDice match here changes no turn flags; it only re-aims
    /// the holder.
    /// </summary>
    private void VerifyCheckBoxsForRepeatDiceP2()

    {
        VerifyCheckBoxforPlayer2();
        if (RepeatDice.Exists(x => x == Player2CurrentNode))
        {
            CheckNodeP2();

        }

    }
    /// <summary>
    /// Player 2's mirror of VerifyCheckBoxforPlayer1, writing the opponent counters, sounds and
    /// label, and using p2action and p2repeat.
    /// </summary>
    public void VerifyCheckBoxforPlayer2()
    {

        if (Needtotakeaction.Exists(x => x == Player2CurrentNode))

        {


            switch (Player2CurrentNode)
            {
                case 16:

                    Player2CurrentNode = 28;
                    Player2Ladder++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2LadderSound);
                 
                    p2action = true;


                    p2repeat = true;
                  

                    break;

                case 19:
                    Player2CurrentNode = 39;
                    Player2Ladder++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2LadderSound);
                 
                    p2action = true;

                    p2repeat = true;
               

                    break;


                case 30:

                    Player2CurrentNode = 50;
                    Player2Ladder++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2LadderSound);
               
                    p2action = true;


                    p2repeat = true;
               

                    break;



                case 41:

                    Player2CurrentNode = 61;
                    Player2Ladder++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2LadderSound);
                  
                    p2action = true;


                    p2repeat = true;
              


                    break;
                case 52:

                    Player2CurrentNode = 72;
                    Player2Ladder++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2LadderSound);
                    
                    p2action = true;


                    p2repeat = true;
                 


                    break;
                case 63:

                    Player2CurrentNode = 83;
                    Player2Ladder++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2LadderSound);
                   
                    p2action = true;


                    p2repeat = true;
                 

                    break;

                case 65:
                    Player2CurrentNode = 105;
                    Player2Ladder++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2LadderSound);
                 
                    p2action = true;


                    p2repeat = true;
                 

                    break;

                case 74:

                    Player2CurrentNode = 94;
                    Player2Ladder++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2LadderSound);
                    // Only this ladder case also sets the turn flags, keeping the turn with the
                    // opponent.
                    DiceScriptOnline.userturn = false;
                    DiceScriptOnline.opponentTurn = true;
                    p2action = true;


                    p2repeat = true;
               

                    break;
                case 79:

                    Player2CurrentNode = 117;
                    Player2Ladder++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2LadderSound);
                 
                    p2action = true;


                    p2repeat = true;
                


                    break;

                case 87:

                    Player2CurrentNode = 115;
                    Player2Ladder++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2LadderSound);
                   
                    p2action = true;


                    p2repeat = true;
                


                    break;

                // Snake cases set only p2action, so p2repeat is left as it was; for example, 59
                // drops to 8.
                case 17:

                    Player2CurrentNode = 6;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                
                    p2action = true;


    

                    break;

                case 26:

                    Player2CurrentNode = 3;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                   
                    p2action = true;

                    break;
                case 43:

                    Player2CurrentNode = 21;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                   
                    p2action = true;

                    break;

                case 47:

                    Player2CurrentNode = 25;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                  
                    p2action = true;

                    break;

                case 55:

                    Player2CurrentNode = 33;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                  
                    p2action = true;


                    break;

                case 59:

                    Player2CurrentNode = 8;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                  
                    p2action = true;


                    break;

                case 75:
                    Player2CurrentNode = 10;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                   
                    p2action = true;


                    break;

                case 97:

                    Player2CurrentNode = 73;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                  
                    p2action = true;


                    break;

                case 106:

                    Player2CurrentNode = 1;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                  
                    p2action = true;


                    break;


                case 111:

                    Player2CurrentNode = 89;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                  
                    p2action = true;

                    break;
                case 113:

                    Player2CurrentNode = 109;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                
                    p2action = true;

                    break;

                case 119:

                    Player2CurrentNode = 95;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                  
                    p2action = true;

                    break;
                case 121:

                    Player2CurrentNode = 99;
                    Player2Snakes++;
                    DiceScriptOnline.opponentText.text = Player2CurrentNode.ToString();
                    CheckNodeP2();
                    PlaySound(player2SnakeSound);
                  
                    p2action = true;

                    break;

            }
            player2Addpositions(DiceScriptOnline.CurrentDiceValue);
        }
        else
        {
            // The turn-complete sound plays here at once and again when the 0.3 s coroutine ends;
            // isOpponentPawnMoved is set without waiting.
            PlaySound(systurnComplete);
            GetHalfseconddelayforPlayer();
            isOpponentPawnMoved = true;
        }
    }

    IEnumerator waitforaMomentforAplayer()
    {
        CR_running = true;

        // The wait is 0.3 s of scaled game time, shorter than Player 1's one-second delay.
        yield return new WaitForSeconds(0.3f);

        CR_running = false;
        if (!CR_running)
        {
            PlaySound(systurnComplete);
        }


    }
    public void GetHalfseconddelayforPlayer()
    {
        StartCoroutine(waitforaMomentforAplayer());
    }

    /// <summary>
    /// Same offsets as player1Addpositions, applied to Player 2's argument; for example, 113 - 4 =
    /// 109.
    /// </summary>
    public void player2Addpositions(int Player2CheckNumber)
    {



        switch (Player2CheckNumber)
        {
         
            case 16:
                Player2CheckNumber += 12;
                break;
            case 19:
                Player2CheckNumber += 20;
                break;
            case 30:
                Player2CheckNumber += 20;
                break;
            case 41:
                Player2CheckNumber += 20;
                break;
            case 52:
                Player2CheckNumber += 20;
                break;
            case 63:
                Player2CheckNumber += 20;
                break;
            case 65:
                Player2CheckNumber += 40;
                break;
            case 74:
                Player2CheckNumber += 20;
                break;
            case 79:
                Player2CheckNumber += 38;
                break;
            case 87:
                Player2CheckNumber += 28;
                break;
            case 17:
                Player2CheckNumber -= 11;
                break;
            case 26:
                Player2CheckNumber -= 23;
                break;
            case 43:
                Player2CheckNumber -= 22;
                break;
            case 47:
                Player2CheckNumber -= 22;
                break;
            case 55:
                Player2CheckNumber -= 22;
                break;
            case 59:
                Player2CheckNumber -= 51;
                break;
            case 75:
                Player2CheckNumber -= 65;
                break;
            case 97:
                Player2CheckNumber -= 24;
                break;
            case 106:
                Player2CheckNumber -= 105;
                break;
            case 111:
                Player2CheckNumber -= 22;
                break;
            case 113:
                Player2CheckNumber -= 4;
                break;
            case 119:
                Player2CheckNumber -= 24;
                break;
            case 121:
                Player2CheckNumber -= 22;
                break;
        }


    }



}

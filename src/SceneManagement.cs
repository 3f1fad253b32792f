/*
 * Button handlers for restarting, going to the menu and quitting, which reset the static game
 * state of DiceScript, PathFollowing and their online counterparts before a scene change. Static
 * fields survive scene loads, so without this reset a new game would begin with the old turn and
 * positions. The online path also writes to the Firebase Realtime Database: it records that this
 * player left and, if the room is still open, removes the room and matchmaking entries. Quit flags
 * the room for deletion and closes the app after 4 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; //Scene Manager Class
using Firebase;
using Firebase.Unity.Editor;
using Firebase.Database;

public class SceneManagement : MonoBehaviour
{
    public string sceneName;

    bool CR_running = true;
    IEnumerator waitforaMoment()
    {
        CR_running = true;
        yield return new WaitForSeconds(4f);
        CR_running = false;
        if (!CR_running)
        {
            Application.Quit();
        }
    }

    public void GetHalfseconddelay()
    {
        StartCoroutine(waitforaMoment());

    }

    public void Quit()
    {
        DiceScriptOnline.deleteRoom = true;
        GetHalfseconddelay();


    }

    public void Restart(string sceneName)
    {
        setDefaults();
        DiceScript.CurrentDiceValue = 0;
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
    }

    public void RestartOnline(string sceneName)
    {
        if (GameManagement.OnlineMode)
        {
            // This check must come before setDefaultsonline, which resets roomClosed to false.
            if (DiceScriptOnline.roomClosed)
            {
                DiceScriptOnline.deleteRoom = true;
            }

            setDefaultsonline();

            // Starts the same 4-second quit coroutine that Quit uses, before the scene load is
            // requested.
            GetHalfseconddelay();

            SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
        }


        //exception case
        else
        {
            // Without OnlineMode this falls back to the offline reset and reload, as Restart does.
            setDefaults();
            DiceScript.CurrentDiceValue = 0;
            SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
        }


    }

    public void gotoMainmenu(string sceneName)
    {
        setDefaults();
        DiceScript.CurrentDiceValue = 0;
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
    }

    /// <summary>
    /// Loads the scene without resetting any static state.
    /// </summary>
    public void gotoMainmenuOnline(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);

    }

    void setDefaultsonline()
    {
        string directReference = string.Empty;
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://game-db.example/");//this is for editor
        // The room path comes from the roomkey preference, so it must be read before that key is
        // cleared at the end of this method.
        directReference = "smallboardrooms/" + PlayerPrefs.GetString("roomkey");
        DatabaseReference reference = FirebaseDatabase.DefaultInstance.RootReference;
        PathFollowingOnline.GameOver = false;
        GameManagement.OnlineMode = false;
        // Records this player's playerplace value under the room's leftroom child.
        reference.Child(directReference).Child("leftroom").SetValueAsync(PlayerPrefs.GetString("playerplace"));

        // The database calls return tasks that are not awaited, so the catch only covers
        // exceptions thrown while issuing them, not failed removals.
        try
        {
            //releasing the room if it is still open
            if (!DiceScriptOnline.roomClosed)
            {
                // Removes the whole matchmaker/twoplayers entry along with this room's node.
                reference.Child("matchmaker").Child("twoplayers").RemoveValueAsync();
                reference.Child("smallboardrooms").Child(PlayerPrefs.GetString("roomkey")).RemoveValueAsync();
            }
        }

        catch
        {

        }



        //default game play variables
        SceneLoaderwithMessage.multiplayerGameOver = false;
        SceneLoaderwithMessage.OnlineMode = false;
        DiceScriptOnline.CurrentDiceValue = 0;
        DiceScriptOnline.Player1checknumber = 0;
        DiceScriptOnline.Player2checknumber = 0;
        DiceScriptOnline.diceapplied = false;
        DiceScriptOnline.userturn = true;
        DiceScriptOnline.opponentTurn = false;
        DiceScriptOnline.roomClosed = false;
        DiceScriptOnline.DiceClicked = false;
        DiceScriptOnline.AllowDiceClick = true;
        DiceScriptOnline.leftTheRoom = false;
        DiceScriptOnline.resetTimevals = false;
        PathFollowingOnline.adjustPawn = false;
        PathFollowingOnline.p1repeat = false;
        PathFollowingOnline.p2repeat = false;
        PathFollowingOnline.Player1CurrentNode = 0;
        PathFollowingOnline.Player2CurrentNode = 0;
        PathFollowingOnline.GameOver = false;
        PathFollowingOnline.Player1Ladder = 0;
        PathFollowingOnline.Player1Snakes = 0;
        PathFollowingOnline.Player2Ladder = 0;
        PathFollowingOnline.Player2Snakes = 0;
        PathFollowingOnline.tempDicep1 = 0;
        PathFollowingOnline.tempDicep2 = 0;
        PathFollowingOnline.p1action = false;
        PathFollowingOnline.p2action = false;
        SceneLoaderwithMessage.multiplayerGameOver = false;

        PlayerPrefs.SetString("roomkey", string.Empty);
        PlayerPrefs.SetString("playerplace", string.Empty);
    }

    /// <summary>
    /// Offline reset: gives the turn back to the user with clicks allowed and clears positions,
    /// ladder and snake counts and pending dice values.
    /// </summary>
    void setDefaults()
    {
        //default game play variables
        DiceScript.CurrentDiceValue = 0;
        DiceScript.Player1checknumber = 0;
        DiceScript.Player2checknumber = 0;
        DiceScript.diceapplied = false;
        DiceScript.userturn = true;
        DiceScript.opponentTurn = false;
        DiceScript.DiceClicked = false;
        DiceScript.AllowDiceClick = true;
        PathFollowing.Player1CurrentNode = 0;
        PathFollowing.Player2CurrentNode = 0;
        PathFollowing.GameOver = false;
        PathFollowing.Player1Ladder = 0;
        PathFollowing.Player1Snakes = 0;
        PathFollowing.Player2Ladder = 0;
        PathFollowing.Player2Snakes = 0;
        PathFollowing.tempDicep1 = 0;
        PathFollowing.tempDicep2 = 0;
        PathFollowing.p1action = false;
        PathFollowing.p2action = false;
        PathFollowing.GameOver = false;
        GameManagement.OnlineMode = false;

    }
}

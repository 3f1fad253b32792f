/*
 * Click handler for the dice button: in either mode it sets that mode's DiceClicked only when
 * clicks are allowed, no click is pending and it is the user's turn.
 */
using UnityEngine;
using UnityEngine.UI; 
//It is used for Ui Interaction

public class GameManagement : MonoBehaviour
{
    public GameObject PlayerDice;
    public static bool OnlineMode = false;
    public void DiceTurn()
    {
        if (OnlineMode)
        {
            if (DiceScriptOnline.AllowDiceClick && !DiceScriptOnline.DiceClicked && DiceScriptOnline.userturn)
            {
                DiceScriptOnline.DiceClicked = true;
            }

        }
        else
        {
            if (DiceScript.AllowDiceClick && !DiceScript.DiceClicked && DiceScript.userturn)
            {
                DiceScript.DiceClicked = true;
                // Offline, the button is disabled at once so a second click cannot register.
                PlayerDice.GetComponent<Button>().interactable = false;  
            }
        }
    }
}

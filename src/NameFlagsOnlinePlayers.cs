/*
 * Shows the local player's and the opponent's names and flags for the current online room, kept in
 * step with the realtime database. Awake builds the room path from the roomkey preference, sets
 * the editor database URL and subscribes HandleValueChanged to that room's node; OnDestroy removes
 * the same handler. Each change stores the new snapshot in a field and calls RefreshData.
 * RefreshData uses the playerplace preference to decide which of PlayerA and PlayerB is this
 * device's player, saves that player's name and country to preferences, and fills both sets of
 * labels. A missing opponent entry shows a waiting message in place of the opponent's name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Unity.Editor;
using Firebase.Database;

public class NameFlagsOnlinePlayers : MonoBehaviour
{
  
    /// <summary>
    /// The three fields below show this device's player; the country text also serves, lower-cased,
    /// as the key for the flag sprite.
    /// </summary>
    public Text countryNameInDatabase;
    public Image countryFlagInDatabase;
    public Text displayName;
    /// <summary>
    /// Last room snapshot received. RefreshData reads only this field, so it must have been set by
    /// a change event before RefreshData is called.
    /// </summary>
    DataSnapshot snapshot;


    /// <summary>
    /// Labels for the other seat, filled from whichever of PlayerA and PlayerB this device is not.
    /// </summary>
    public Text countryNameInDatabaseOpponent;
    public Image countryFlagInDatabaseOpponent;
    public Text displayNameOpponent;
    /// <summary>
    /// Set once in Awake so that StopListener detaches through this stored path rather than
    /// rereading the preference.
    /// </summary>
    string directReference = string.Empty;
    string myCountryShortCode = string.Empty;


    void Awake()
    {
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://board-game-db.example/");

        // Must name the same room node that StartListener builds from the same preference, so
        // subscribe and unsubscribe target one node.
        directReference = "smallboardrooms/" + PlayerPrefs.GetString("roomkey");
        InitializeFirebase();

        try
        {
            // Replaces the Inspector label with one on a scene object named DisplayName. If no
            // such object exists, Find returns null, the GetComponent call throws, and the catch
            // keeps the Inspector value.
            displayName = GameObject.Find("DisplayName").GetComponent<Text>();
        }
        catch
        {

        }
        
      


    }
    protected virtual void InitializeFirebase()
    {
        FirebaseApp app = FirebaseApp.DefaultInstance;
        FirebaseEditorExtensions.SetEditorDatabaseUrl(app, "https://board-game-db.example/");
        // A URL from the app's own options, when present, replaces the fixed URL set just above.
        if (app.Options.DatabaseUrl != null)
        {

            FirebaseEditorExtensions.SetEditorDatabaseUrl(app, app.Options.DatabaseUrl);
        }

        this.StartListener();

    }

    /// <summary>
    /// Subscribes HandleValueChanged to smallboardrooms/&lt;roomkey&gt;. An exception here is
    /// swallowed, and the labels then never update.
    /// </summary>
    protected void StartListener()
    {

        try
        {
            FirebaseDatabase.DefaultInstance
            .GetReference("smallboardrooms").Child(PlayerPrefs.GetString("roomkey")).ValueChanged += HandleValueChanged;
        }
        catch
        {

        }




    }
    void OnDestroy()
    {
        StopListener();
    }
    protected void StopListener()
    {
        try
        {
            // The room read in Awake: a restart empties roomkey before this object is destroyed.
            FirebaseDatabase.DefaultInstance
           .GetReference(directReference).ValueChanged -= HandleValueChanged;
        }
        catch
        {

        }

    }
    private void HandleValueChanged(object sender, ValueChangedEventArgs args)
    {
        // On a database error the last good snapshot is kept and nothing is redrawn.
        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }

        // Stored before RefreshData runs, since RefreshData reads the field rather than taking the
        // snapshot as an argument.
        snapshot = args.Snapshot;
        RefreshData();

    }
    public void RefreshData()
    {
        // A room that is gone, or holds no entry of this player, leaves the labels as they are.
        if (!snapshot.Child("Players").HasChild(PlayerPrefs.GetString("playerplace")))
        {
            return;
        }
        // This device is PlayerA, so PlayerB is the opponent. The PlayerB branch below mirrors
        // this one with the roles swapped.
        if (PlayerPrefs.GetString("playerplace").Equals("PlayerA")) //Player 1
        {
            // The preferences are written before and outside the try, so they are saved even when
            // a label below is unassigned.
            PlayerPrefs.SetString("DisplayName", snapshot.Child("Players").Child("PlayerA").Child("displayname").Value.ToString());
            PlayerPrefs.SetString("CountryCode", snapshot.Child("Players").Child("PlayerA").Child("countryname").Value.ToString());
            PlayerPrefs.Save();
            try
            {
                displayName.text = snapshot.Child("Players").Child("PlayerA").Child("displayname").Value.ToString();
                countryNameInDatabase.text = snapshot.Child("Players").Child("PlayerA").Child("countryname").Value.ToString();
                // The lower-cased text is the lookup key, so the same country stored in different
                // letter cases gives the same key.
                Sprite flag = CountriesFlags.LoadFlag(countryNameInDatabase.text.ToLower());
                countryFlagInDatabase.sprite = flag;
            }

            catch
            {

            }


            // Until a second entry appears, only the opponent name changes, to a waiting message;
            // the opponent's country text and flag keep their earlier values.
            if (snapshot.Child("Players").HasChild("PlayerB"))
            {
                try
                {
                    displayNameOpponent.text = snapshot.Child("Players").Child("PlayerB").Child("displayname").Value.ToString();
                    countryNameInDatabaseOpponent.text = snapshot.Child("Players").Child("PlayerB").Child("countryname").Value.ToString();
                    Sprite flagopponent = CountriesFlags.LoadFlag(countryNameInDatabaseOpponent.text.ToLower());
                    countryFlagInDatabaseOpponent.sprite = flagopponent;
                }

                catch
                {


                }

            }
            else
            {
                displayNameOpponent.text = "Please wait..";
            }

        }

        // This is a separate if, not an else. A playerplace other than PlayerA or PlayerB that
        // still passes the check above matches neither branch and changes nothing.
        if (PlayerPrefs.GetString("playerplace").Equals("PlayerB")) //Player 2
        {
            PlayerPrefs.SetString("DisplayName", snapshot.Child("Players").Child("PlayerB").Child("displayname").Value.ToString());
            PlayerPrefs.SetString("CountryCode", snapshot.Child("Players").Child("PlayerB").Child("countryname").Value.ToString());
            PlayerPrefs.Save();
            try
            {
                displayName.text = snapshot.Child("Players").Child("PlayerB").Child("displayname").Value.ToString();
                countryNameInDatabase.text = snapshot.Child("Players").Child("PlayerB").Child("countryname").Value.ToString();
                Sprite flag = CountriesFlags.LoadFlag(countryNameInDatabase.text.ToLower());
                countryFlagInDatabase.sprite = flag;

            }

            catch
            {

            }

            if (snapshot.Child("Players").HasChild("PlayerA"))
            {
                try
                {
                    displayNameOpponent.text = snapshot.Child("Players").Child("PlayerA").Child("displayname").Value.ToString();
                    countryNameInDatabaseOpponent.text = snapshot.Child("Players").Child("PlayerA").Child("countryname").Value.ToString();
                    Sprite flagopponent = CountriesFlags.LoadFlag(countryNameInDatabaseOpponent.text.ToLower());
                    countryFlagInDatabaseOpponent.sprite = flagopponent;
                }

                catch
                {


                }

            }
            else
            {
                displayNameOpponent.text = "Please wait..";
            }

        }



    }

}

using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase;
using Firebase.Unity.Editor;
using Firebase.Database;

/// <summary>
/// Pairs two players. The first opens a room under smallboardrooms and leaves its key at
/// matchmaker/twoplayers as PlayerA; the second takes that key as PlayerB and clears it. Each writes
/// its displayname and countryname under the room's Players, keeps roomkey and playerplace in
/// PlayerPrefs, then loads the online scene.
/// </summary>
public class MatchMaking : MonoBehaviour
{
    DatabaseReference reference;

    void Start()
    {
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://game-db.example/");//this is for editor
        reference = FirebaseDatabase.DefaultInstance.RootReference;
        // ValueChanged fires at once with the current value, which is all that is read here.
        reference.Child("matchmaker/twoplayers").ValueChanged += HandleWaitingRoom;
    }

    void HandleWaitingRoom(object sender, ValueChangedEventArgs args)
    {
        reference.Child("matchmaker/twoplayers").ValueChanged -= HandleWaitingRoom;
        if (args.DatabaseError != null)
        {
            Debug.LogError(args.DatabaseError.Message);
            return;
        }

        string roomkey;
        string playerplace;
        if (args.Snapshot.Value == null)
        {
            roomkey = reference.Child("smallboardrooms").Push().Key;
            playerplace = "PlayerA";
        }
        else
        {
            roomkey = args.Snapshot.Value.ToString();
            playerplace = "PlayerB";
        }

        string countryname = PlayerPrefs.GetString("CountryCode");
        if (countryname.Equals(string.Empty))
        {
            countryname = RegionInfo.CurrentRegion.EnglishName;
        }
        DatabaseReference player = reference.Child("smallboardrooms").Child(roomkey).Child("Players").Child(playerplace);
        player.Child("displayname").SetValueAsync(PlayerPrefs.GetString("DisplayName"));
        player.Child("countryname").SetValueAsync(countryname);

        // The own entry is written before the room is offered or taken, so no player in it is nameless.
        if (playerplace.Equals("PlayerA"))
        {
            reference.Child("matchmaker/twoplayers").SetValueAsync(roomkey);
        }
        else
        {
            reference.Child("matchmaker/twoplayers").RemoveValueAsync();
        }

        PlayerPrefs.SetString("roomkey", roomkey);
        PlayerPrefs.SetString("playerplace", playerplace);
        PlayerPrefs.Save();
        SceneManager.LoadScene("OnlineGame", LoadSceneMode.Single);
    }
}

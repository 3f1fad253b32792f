using UnityEngine;
using Firebase;
using Firebase.Unity.Editor;
using Firebase.Database;

/// <summary>
/// Holds this device's database id, FBUSERID, under which TextInputEntry stores the display name.
/// The id is made once as a new database key and kept in PlayerPrefs.
/// </summary>
public class UIdb : MonoBehaviour
{
    public static string FBUSERID = string.Empty;

    // Awake runs before any Start, so the id is set before a name can be entered.
    void Awake()
    {
        FBUSERID = PlayerPrefs.GetString("FBUSERID");
        if (FBUSERID.Equals(string.Empty))
        {
            FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://game-db.example/");//this is for editor
            FBUSERID = FirebaseDatabase.DefaultInstance.RootReference.Push().Key;
            PlayerPrefs.SetString("FBUSERID", FBUSERID);
            PlayerPrefs.Save();
        }
    }
}

/*
 * When the name field finishes editing, a name longer than two characters is saved as DisplayName.
 * It goes both to the database under vipusers and the stored user id and to PlayerPrefs, where
 * SceneLoaderwithMessage checks for it.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase;
using Firebase.Unity.Editor;
using Firebase.Database;

public class TextInputEntry : MonoBehaviour
{
    public InputField mainInputField;
    string directReference = string.Empty;

    private void LockInput(InputField input)
    {
        // Names of zero to two characters are ignored, so "ab" saves nothing while "abc" is
        // stored.
        if (input.text.Length > 2)
        {
            Debug.Log("Text has been entered");
            FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://game-db.example/");//this is for editor
            directReference = "vipusers/" + UIdb.FBUSERID;
            DatabaseReference reference = FirebaseDatabase.DefaultInstance.RootReference;
            reference.Child(directReference).Child("DisplayName").SetValueAsync(input.text);
            PlayerPrefs.SetString("DisplayName", input.text);
            PlayerPrefs.Save();            
        }
    }
    // Start is called before the first frame update
    public void Start()
    {
        // onEndEdit fires on submit and when the field loses focus, so either one saves the name.
        mainInputField.onEndEdit.AddListener(delegate { LockInput(mainInputField); });
    }
}

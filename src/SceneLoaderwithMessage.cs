/*
 * Menu loader that loads a scene only after a display name is saved in PlayerPrefs, which
 * TextInputEntry writes. A valid request shows a loading message, waits one second and then loads
 * the scene asynchronously. Quit sets DiceScriptOnline.deleteRoom and closes the app 1.5 s later.
 * Start clears the two static online flags whenever this object starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneLoaderwithMessage : MonoBehaviour
{
    bool loadScene = false;
    [SerializeField] public string sceneName;
    [SerializeField] Text loadingText;
    public static bool OnlineMode = false;
    public static bool multiplayerGameOver = false;

    void Start()
    {
        multiplayerGameOver = false;
        OnlineMode = false;
    }

    public void LoadScene(string sceneName)
    {
        loadingText.text = string.Empty;//clearing the preseus error

        //if you are going to matchmaking
        if (sceneName.Equals("MatchMaking"))
        {
            // Both branches apply the same check, so every scene needs a saved name. GetString
            // returns an empty string for a key that was never set.
            if (PlayerPrefs.GetString("DisplayName").Equals(string.Empty))
            {
                loadingText.text = "Please Enter Your Name";
                return;
            }
        }

        else
        {
            if (PlayerPrefs.GetString("DisplayName").Equals(string.Empty))
            {
                loadingText.text = "Please Enter Your Name";
                return;
            }
        }

        loadScene = true;
        loadingText.text = "Loading...";
        StartCoroutine(LoadNewScene(sceneName));

        if (loadScene)
        {
            // The alpha is computed once per click from PingPong, not animated; for example, at
            // Time.time 1.3 it is 0.7.
            loadingText.color = new Color(loadingText.color.r, loadingText.color.g, loadingText.color.b, Mathf.PingPong(Time.time, 1));
        }
    }

    IEnumerator LoadNewScene(string sceneName)
    {
        yield return new WaitForSeconds(1);

        // The loop keeps the coroutine alive until loading finishes.
        AsyncOperation async = Application.LoadLevelAsync(sceneName);

        // While the asynchronous operation to load the new scene is not yet complete, continue waiting until it's done.
        while (!async.isDone)
        {
            yield return null;
        }
    }

    bool CR_running = true;
    IEnumerator waitforaMoment()
    {
        CR_running = true;
        yield return new WaitForSeconds(1.5f);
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
}

/*
 * Loads the named scene in Single mode, replacing the open scenes, and resets no static game
 * state.
 */
using UnityEngine;
using UnityEngine.SceneManagement; //Scene Manager Class

public class SelectScene : MonoBehaviour
{

    public void LoadScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
    }
}

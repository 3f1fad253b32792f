// Stand-in for Unity's scene manager (UnityEngine.SceneManagement), which can't be had here: a load
// takes effect at the end of the frame, when Engine has the host build the named scene.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.RequestLoad(sceneName);
        }
    }
}

// Stand-in for the Unity engine (UnityEngine.SceneManagement): scene loading through the host's scene builders, at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1,
    }

    public static class SceneManager
    {
        // Loads at the end of this frame. Single first destroys every object not kept by
        // DontDestroyOnLoad. An unknown name is logged as Unity logs it and nothing happens.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            EngineHost.QueueLoad(sceneName, mode, false);
        }

        // progress counts up to 0.9 over a few frames, then the scene loads: isDone, progress 1.
        // Null for an unknown name.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return EngineHost.QueueLoad(sceneName, LoadSceneMode.Single, true);
        }
    }
}

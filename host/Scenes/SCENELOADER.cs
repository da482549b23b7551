// The start (host): stands in for Unity's scene file SCENELOADER - loaded additively on top of the current scene;
// it holds the two loaders (ScriptSceneLoaderControl, ScriptSceneLoaderControl_ForEncounter), and the one that
// was asked for a scene loads it.
namespace Host.Scenes
{
    public static class SceneLoader
    {
        [SceneBuilder("SCENELOADER")]
        public static void Build()
        {
            Host.Build.Persistent();

            Host.Build.Go("SceneLoaderControl").AddComponent<ScriptSceneLoaderControl>();
            Host.Build.Go("SceneLoaderControl_ForEncounter").AddComponent<ScriptSceneLoaderControl_ForEncounter>();
        }
    }
}

// The start (host): stands in for Unity's scene file scene_test - the editor's test screen, whose
// Script_TestScene_Control opens a random dungeon of layout 1014 (started with --scene scene_test).
namespace Host.Scenes
{
    public static class SceneTest
    {
        [SceneBuilder("scene_test")]
        public static void Build()
        {
            Host.Build.Persistent();
            Host.Build.MainCamera();

            Host.Build.Go("TestScene_Control").AddComponent<Script_TestScene_Control>();
        }
    }
}

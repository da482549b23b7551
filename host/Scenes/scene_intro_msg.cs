// The start (host): stands in for Unity's scene file scene_intro_msg - the intro message screen, whose skip button
// (a 2D collider tagged GUI_IntroMsg_ButtonSkip) opens race selection.
namespace Host.Scenes
{
    public static class SceneIntroMsg
    {
        [SceneBuilder("scene_intro_msg")]
        public static void Build()
        {
            Host.Build.Persistent();
            Host.Build.MainCamera();

            Host.Build.Go("GUI_IntroMsg_TouchManager").AddComponent<Script_GUI_IntroMsg_TouchManager>();

            var btnSkip = Host.Build.Go("BtnSkip", null, 0, -1.2f, 0, "GUI_IntroMsg_ButtonSkip");
            Host.Build.Box(btnSkip, 1.2f, 0.25f);
        }
    }
}

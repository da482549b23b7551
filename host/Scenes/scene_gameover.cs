// The start (host): stands in for Unity's scene file scene_gameover - the game-over screen, whose one button
// (a 2D collider tagged GUI_Menu_DeleteGame) leads back to the menu; Script_GUI_GameOver_TouchManager deletes the save.
namespace Host.Scenes
{
    public static class SceneGameOver
    {
        [SceneBuilder("scene_gameover")]
        public static void Build()
        {
            Host.Build.Persistent();
            Host.Build.MainCamera();

            Host.Build.Go("GUI_GameOver_TouchManager").AddComponent<Script_GUI_GameOver_TouchManager>();

            var btnMenu = Host.Build.Go("BtnBackToMenu", null, 0, -0.3f, 0, "GUI_Menu_DeleteGame");
            Host.Build.Box(btnMenu, 1.2f, 0.3f);
        }
    }
}

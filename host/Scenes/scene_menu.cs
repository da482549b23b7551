// The start (host): stands in for Unity's scene file scene_menu - the start menu (new game / continue, delete save,
// the opening-fight toggle), with the objects, tags and inspector values Script_GUI_Menu_TouchManager reads.
using UnityEngine;

namespace Host.Scenes
{
    public static class SceneMenu
    {
        [SceneBuilder("scene_menu")]
        public static void Build()
        {
            Host.Build.Persistent();
            Host.Build.MainCamera();

            var menu = Host.Build.Go("GUI_Menu_TouchManager").AddComponent<Script_GUI_Menu_TouchManager>();

            // New game / continue: a 2D collider hit-tested by the menu script; its label shows the state and progress.
            var btnNewGame = Host.Build.Go("BtnNewGame", null, 0, 0.3f, 0, "GUIBtnFinishClassSelection");
            Host.Build.Box(btnNewGame, 1.2f, 0.3f);
            menu.txtNewGame = Host.Build.Text("TxtNewGame", btnNewGame, "");

            // Delete save: a 2D collider hit-tested by the menu script.
            var btnDelete = Host.Build.Go("BtnDeleteGame", null, 0, -0.3f, 0, "GUI_Menu_DeleteGame");
            Host.Build.Box(btnDelete, 1.2f, 0.3f);

            // The opening-fight toggle: a UI toggle whose change calls the menu script's ToggleInitialWar;
            // it starts on, as enableInitialWar does.
            var toggle = Host.Build.Go("ToggleInitialWar", null, 0, -0.9f);
            Host.Build.Toggle(toggle, menu.enableInitialWar, on => menu.ToggleInitialWar());
            menu.goToggleEnableInitialWar = toggle;
        }
    }
}

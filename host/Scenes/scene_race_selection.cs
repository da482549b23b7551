// The start (host): stands in for Unity's scene file scene_race_selection - a button for each of the eleven races
// (2D colliders with Script_GUI_RaceSelection_RaceButton), the face preview (CalcSysScript), the selected race's
// title and description, and the continue button (tagged GUIBtnFinishClassSelection) that opens class selection.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    public static class SceneRaceSelection
    {
        [SceneBuilder("scene_race_selection")]
        public static void Build()
        {
            Host.Build.Persistent();
            Host.Build.MainCamera();

            var touch = Host.Build.Go("GUI_RaceSelection_TouchManager").AddComponent<Script_GUI_RaceSelection_TouchManager>();

            // The preview shows the selected race's face (the race button passes its index as the face index).
            var calcSys = Host.Build.CalcSysPreview("CalcSysPreview", null, 0, 0.3f);
            touch.calcSysRef = calcSys;

            Text txtTitle = Host.Build.Text("TxtRaceTitle", null, "", 0, -0.05f);
            Text txtDescription = Host.Build.Text("TxtRaceDescription", null, "", 0, -0.35f);

            // Races in enum order; index = the race's number (Human = 1, which every button's Start selects).
            int n = 0;
            foreach (GRace race in Enum.GetValues(typeof(GRace)))
            {
                if (race == GRace.None) continue;
                var go = Host.Build.Go("BtnRace_" + race, null, -0.6f + 0.4f * (n % 4), 1.3f - 0.25f * (n / 4));
                Host.Build.Box(go, 0.35f, 0.2f);
                Host.Build.Sprite("spr_selected", go, "spr_btn_selected");
                Host.Build.Sprite("spr_notselected", go, "spr_btn_notselected");
                var btn = go.AddComponent<Script_GUI_RaceSelection_RaceButton>();
                btn.gRace = race;
                btn.index = (int)race;
                btn.bodyType = CalcSysBodyType.Face;
                btn.calcSys = calcSys;
                btn.txtTitle = txtTitle;
                btn.txtDescription = txtDescription;
                n++;
            }

            var btnContinue = Host.Build.Go("BtnContinue", null, 0, -1.3f, 0, "GUIBtnFinishClassSelection");
            Host.Build.Box(btnContinue, 1.2f, 0.25f);

            // Shown by the touch manager at the first race tap.
            var paloma = Host.Build.Sprite("Paloma", btnContinue, "spr_paloma", 0.5f, 0).gameObject;
            paloma.SetActive(false);
            touch.goPaloma = paloma;
        }
    }
}

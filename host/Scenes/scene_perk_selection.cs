// The start (host): stands in for Unity's scene file scene_perk_selection - a button for each perk (2D colliders with
// Script_GUI_PerkSelection_PerkButton), the selected perk's picture, title and description, and the continue button
// (tagged GUIBtnFinishClassSelection) that starts a new run with that perk.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    public static class ScenePerkSelection
    {
        [SceneBuilder("scene_perk_selection")]
        public static void Build()
        {
            Host.Build.Persistent();
            Host.Build.MainCamera();

            Host.Build.Go("GUI_PerkSelection_TouchManager").AddComponent<Script_GUI_PerkSelection_TouchManager>();

            SpriteRenderer srSelected = Host.Build.Sprite("SrSelectedPerk", null, "spr_perk_none", 0, -0.55f);
            Text txtTitle = Host.Build.Text("TxtPerkTitle", null, "", 0, 0.25f);
            Text txtDescription = Host.Build.Text("TxtPerkDescription", null, "", 0, 0);

            // Perks in enum order; index = the perk's number (Necromancer = 1, which every button's Start selects).
            int n = 0;
            foreach (GPerk perk in Enum.GetValues(typeof(GPerk)))
            {
                if (perk == GPerk.None) continue;
                var go = Host.Build.Go("BtnPerk_" + perk, null, -0.64f + 0.32f * (n % 5), 1.35f - 0.17f * (n / 5));
                Host.Build.Box(go, 0.3f, 0.15f);
                Host.Build.Sprite("spr_selected", go, "spr_btn_selected");
                Host.Build.Sprite("spr_notselected", go, "spr_btn_notselected");
                Host.Build.Sprite("srClassSprite", go, "spr_perk_" + perk.ToString().ToLowerInvariant());
                var btn = go.AddComponent<Script_GUI_PerkSelection_PerkButton>();
                btn.gPerk = perk;
                btn.index = (int)perk;
                btn.srToChangeWhenSelected = srSelected;
                btn.txtTitle = txtTitle;
                btn.txtDescription = txtDescription;
                n++;
            }

            var btnContinue = Host.Build.Go("BtnContinue", null, 0, -1.3f, 0, "GUIBtnFinishClassSelection");
            Host.Build.Box(btnContinue, 1.2f, 0.25f);
        }
    }
}

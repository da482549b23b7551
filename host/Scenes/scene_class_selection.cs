// The start (host): stands in for Unity's scene file scene_class_selection - a card for each of the nine classes
// (2D colliders with Script_GUI_ClassSelection_ClassButton), the selected class's picture, title, description and
// six attribute values, and the continue button (tagged GUIBtnFinishClassSelection) that starts a new run.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    public static class SceneClassSelection
    {
        // Card order = index; every card's Start selects index 1 as LightCrawlers, so that card comes first.
        static readonly (GClass gClass, string title, string description)[] Classes =
        {
            (GClass.LightCrawlers, "Light Crawlers", "Resistant to radiation and lucky, but clumsy."),
            (GClass.Metalichts, "Metalichts", "The fastest class, and dexterous, but weak against radiation and unlucky."),
            (GClass.Metaphobos, "Metaphobos", "Strong, lucky and clever, but clumsy and slow."),
            (GClass.Herbaks, "Herbaks", "Strong and dexterous, but the most vulnerable to radiation."),
            (GClass.Evonakes, "Evonakes", "Balanced: good strength and speed, no great weakness."),
            (GClass.Erios, "Erios", "Strong and dexterous fighters, but the least intelligent."),
            (GClass.Belsuns, "Belsuns", "Strong and the most intelligent, but unlucky."),
            (GClass.Bluings, "Bluings", "Even in every attribute."),
            (GClass.Cyradox, "Cyradox", "Intelligent and fairly resistant to radiation, but unlucky."),
        };

        [SceneBuilder("scene_class_selection")]
        public static void Build()
        {
            Host.Build.Persistent();
            Host.Build.MainCamera();

            Host.Build.Go("GUI_ClassSelection_TouchManager").AddComponent<Script_GUI_ClassSelection_TouchManager>();

            // The panel that shows the selected card: its picture, title, description and attributes.
            SpriteRenderer srSelected = Host.Build.Sprite("SrSelectedClass", null, "spr_class_none", 0, 0.4f);
            Text txtTitle = Host.Build.Text("TxtClassTitle", null, "", 0, 0.15f);
            Text txtDescription = Host.Build.Text("TxtClassDescription", null, "", 0, -0.1f);
            string[] attNames = { "STR", "DEX", "INT", "RAD", "LCK", "SPD" };
            var txtAtts = new Text[6];
            for (int i = 0; i < 6; i++)
                txtAtts[i] = Host.Build.Text("TxtAtt_" + attNames[i], null, "", -0.7f + 0.28f * i, -0.5f);

            for (int i = 0; i < Classes.Length; i++)
            {
                var c = Classes[i];
                var go = Host.Build.Go("BtnClass_" + c.gClass, null, -0.55f + 0.55f * (i % 3), 1.3f - 0.25f * (i / 3));
                Host.Build.Box(go, 0.5f, 0.2f);
                Host.Build.Sprite("spr_selected", go, "spr_btn_selected");
                Host.Build.Sprite("spr_notselected", go, "spr_btn_notselected");
                Host.Build.Sprite("srClassSprite", go, "spr_class_" + c.gClass.ToString().ToLowerInvariant());
                var card = go.AddComponent<Script_GUI_ClassSelection_ClassButton>();
                card.gClass = c.gClass;
                card.index = i + 1;
                card.textClassTitle = c.title;
                card.textClassDescription = c.description;
                card.srToChangeWhenSelected = srSelected;
                card.txtClassTitle = txtTitle;
                card.txtClassDescription = txtDescription;
                card.txtAtt_STR = txtAtts[0];
                card.txtAtt_DEX = txtAtts[1];
                card.txtAtt_INT = txtAtts[2];
                card.txtAtt_RAD = txtAtts[3];
                card.txtAtt_LCK = txtAtts[4];
                card.txtAtt_SPD = txtAtts[5];
            }

            var btnContinue = Host.Build.Go("BtnContinue", null, 0, -1.3f, 0, "GUIBtnFinishClassSelection");
            Host.Build.Box(btnContinue, 1.2f, 0.25f);
        }
    }
}

// The start (host): stands in for Unity's scene file scene_char_creation - the character preview (CalcSysScript),
// a button for each body part (2D colliders with Script_GUI_Btn_ChangeCalcSysPart) and the random-look button
// (tagged GUIBtnRandom).
using UnityEngine;

namespace Host.Scenes
{
    public static class SceneCharCreation
    {
        [SceneBuilder("scene_char_creation")]
        public static void Build()
        {
            Host.Build.Persistent();
            Host.Build.MainCamera();

            var touch = Host.Build.Go("GUI_CharCreation_TouchManager").AddComponent<Script_GUI_CharCreation_TouchManager>();
            var calcSys = Host.Build.CalcSysPreview("CalcSysPreview", null, 0, 0.6f);
            touch.calcSysRef = calcSys;

            CalcSysBodyType[] parts = { CalcSysBodyType.Hair, CalcSysBodyType.Face, CalcSysBodyType.FaceAccesory,
                CalcSysBodyType.Body, CalcSysBodyType.Legs, CalcSysBodyType.Weapon };
            for (int i = 0; i < parts.Length; i++)
            {
                var go = Host.Build.Go("BtnPart_" + parts[i], null, -0.5f + 0.5f * (i % 3), -0.2f - 0.3f * (i / 3));
                Host.Build.Box(go, 0.45f, 0.25f);
                var btn = go.AddComponent<Script_GUI_Btn_ChangeCalcSysPart>();
                btn.bodyType = parts[i];
                btn.calcSysScript = calcSys;
            }

            var btnRandom = Host.Build.Go("BtnRandom", null, 0, -1.1f, 0, "GUIBtnRandom");
            Host.Build.Box(btnRandom, 1.2f, 0.25f);
        }
    }
}

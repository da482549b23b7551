// The start (host): stands in for Unity's prefab file Resources/Prefabs/MiniVarGameToast - the pooled damage
// number over a hit character (tagged MiniVarGameToast, its GamePoolableObjects name), a ScriptMiniGameToast text.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Prefabs
{
    public static class MiniVarGameToast
    {
        [PrefabBuilder("MiniVarGameToast")]
        public static void Build(GameObject root)
        {
            root.tag = "MiniVarGameToast";
            var toast = root.AddComponent<ScriptMiniGameToast>();
            toast.txtToast = root.AddComponent<Text>();
            toast.shadow = root.AddComponent<Shadow>();
            toast.outline = root.AddComponent<Outline>();
        }
    }
}

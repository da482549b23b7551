// The start (host): stands in for Unity's prefab files Resources/Prefabs/GameToast and MiniGameToast - pooled
// texts (tagged with their GamePoolableObjects name, since the pool recycles by tag).
using UnityEngine;
using UnityEngine.UI;

namespace Host.Prefabs
{
    public static class Toasts
    {
        [PrefabBuilder("GameToast")]
        public static void BuildGameToast(GameObject root)
        {
            root.tag = "GameToast";
            var toast = root.AddComponent<ScriptGameToast>();
            toast.txtToast = root.AddComponent<Text>();
        }

        [PrefabBuilder("MiniGameToast")]
        public static void BuildMiniGameToast(GameObject root)
        {
            root.tag = "MiniGameToast";
            var toast = root.AddComponent<ScriptMiniGameToast>();
            toast.txtToast = root.AddComponent<Text>();
            toast.shadow = root.AddComponent<Shadow>();
            toast.outline = root.AddComponent<Outline>();
        }
    }
}

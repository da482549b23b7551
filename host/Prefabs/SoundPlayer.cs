// The start (host): stands in for Unity's prefab file Resources/Prefabs/SoundPlayer - the pooled one-shot audio
// player (tagged SoundPlayer, its GamePoolableObjects name), routed to the shared mixer's SFX or Music group.
using UnityEngine;

namespace Host.Prefabs
{
    public static class SoundPlayer
    {
        [PrefabBuilder("SoundPlayer")]
        public static void Build(GameObject root)
        {
            root.tag = "SoundPlayer";
            var player = root.AddComponent<SoundPlayerScript>();
            player.audioSource = root.AddComponent<AudioSource>();
            player.audioMixedGroup_SFX = Host.Build.MixerGroupSFX;
            player.audioMixedGroup_Music = Host.Build.MixerGroupMusic;
        }
    }
}

// The start (host): small helpers shared by the scene and prefab builders (which stand in for Unity's scene and
// prefab files).
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Host
{
    public static class Build
    {
        /// <summary>A new object; x, y, z is its local position (the world position when it has no parent);
        /// tag and layer (a layer name from ProjectSettings) are set when given.</summary>
        public static GameObject Go(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null, string layer = null)
        {
            var go = new GameObject(name);
            if (tag != null) go.tag = tag;
            if (layer != null) go.layer = LayerMask.NameToLayer(layer);
            if (parent != null) go.transform.parent = parent.transform;
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>The main camera: "Main Camera" tagged MainCamera at (x, y, -10), orthographic with the given size.</summary>
        public static Camera MainCamera(float x = 0, float y = 0, float size = 1.5f)
        {
            var cam = Go("Main Camera", null, x, y, -10, "MainCamera").AddComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = size;
            return cam;
        }

        /// <summary>A UI Text on a new object.</summary>
        public static Text Text(string name, GameObject parent, string text, float x = 0, float y = 0)
        {
            var t = Go(name, parent, x, y).AddComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>A SpriteRenderer showing the blank sprite spriteName on a new object.</summary>
        public static SpriteRenderer Sprite(string name, GameObject parent, string spriteName, float x = 0, float y = 0, float z = 0, string tag = null, string layer = null)
        {
            var sr = Go(name, parent, x, y, z, tag, layer).AddComponent<SpriteRenderer>();
            sr.sprite = Blank(spriteName);
            return sr;
        }

        /// <summary>A blank placeholder sprite of that name (art is not part of this project); one named in sprites.list
        /// is that sprite, with the texture it is cut from.</summary>
        public static Sprite Blank(string spriteName) =>
            Array.Find(Resources.LoadAll<Sprite>(""), s => s.name == spriteName) ?? new Sprite(spriteName);

        /// <summary>A blank placeholder sound of that name and length (for inspector fields that reference a clip).</summary>
        public static AudioClip Clip(string name, float seconds = 1) => new AudioClip(name, seconds);

        /// <summary>A BoxCollider2D of w x h world units (at scale 1) on go.</summary>
        public static BoxCollider2D Box(GameObject go, float w, float h)
        {
            var c = go.AddComponent<BoxCollider2D>();
            c.size = new Vector2(w, h);
            return c;
        }

        /// <summary>A UI Button on go whose onClick calls onClick.</summary>
        public static Button Button(GameObject go, Action onClick)
        {
            var b = go.AddComponent<Button>();
            b.onClick.AddListener(() => onClick());
            return b;
        }

        /// <summary>A UI Toggle on go, starting at isOn, whose onValueChanged calls onChanged.</summary>
        public static Toggle Toggle(GameObject go, bool isOn, Action<bool> onChanged)
        {
            var t = go.AddComponent<Toggle>();
            t.isOn = isOn;
            t.onValueChanged.AddListener(v => onChanged(v));
            return t;
        }

        // ---- the audio mixer asset (one per process, shared by ScriptSFXManager and the SoundPlayer prefab)

        static AudioMixer mixer;
        static AudioMixerGroup mixerGroupMusic, mixerGroupSFX;
        public static AudioMixer Mixer => mixer ??= new AudioMixer { name = "AudioMixer" };
        public static AudioMixerGroup MixerGroupMusic => mixerGroupMusic ??= new AudioMixerGroup { name = "Music" };
        public static AudioMixerGroup MixerGroupSFX => mixerGroupSFX ??= new AudioMixerGroup { name = "SFX" };

        // ---- objects every scene needs

        static bool persistentMade;

        /// <summary>Creates, once per process, the objects every scene needs and that live across scene loads
        /// (DontDestroyOnLoad): the pool GamePoolableManager, ScriptSFXManager with its mixer and clips, and
        /// ScriptPersistentMusic with its AudioSource. Every scene builder calls it first.</summary>
        public static void Persistent()
        {
            // Each scene holds the music object, as its scene file would; the one kept from an earlier scene
            // destroys the new copy in Awake. It goes with a new run (GoNewGame destroys it).
            {
                var musicGo = Go("ScriptPersistentMusic");
                musicGo.AddComponent<AudioSource>();
                musicGo.AddComponent<ScriptPersistentMusic>().clipMusicIntro = Clip("clipMusicIntro", 60);
            }
            if (persistentMade) return;
            persistentMade = true;

            var pool = Go("GamePoolableManager");
            pool.AddComponent<GamePoolableManager>();
            Object.DontDestroyOnLoad(pool);

            var sfxGo = Go("ScriptSFXManager");
            var sfx = sfxGo.AddComponent<ScriptSFXManager>();
            sfx.audioMixer = Mixer;
            sfx.soundWin = Clip("soundWin");
            sfx.soundWoodChopping = Clip("soundWoodChopping");
            sfx.soundOpenDoor = Clip("soundOpenDoor");
            sfx.soundSlayed = Clip("soundSlayed");
            sfx.soundRaining = Clip("soundRaining", 10);
            sfx.thunder = Clip("thunder");
            sfx.soundFreakout = Clip("soundFreakout");
            sfx.soundGrab = Clip("soundGrab");
            sfx.soundCriticalHit = Clip("soundCriticalHit");
            sfx.soundMeleeHit = Clip("soundMeleeHit");
            sfx.soundMusicWarIntroSong = Clip("soundMusicWarIntroSong", 60);
            sfx.soundBip = Clip("soundBip");
            Object.DontDestroyOnLoad(sfxGo);
        }

        /// <summary>A character preview (CalcSysScript) on a new object: the human root with one SpriteRenderer per
        /// body part (SR_Weapon, SR_Helmet, SR_Accesory, SR_Face, SR_Body, SR_Legs) and the empty, inactive
        /// alternative (monster) root; its Init fills the parts with sprites of tex_calcsys_1.</summary>
        public static CalcSysScript CalcSysPreview(string name, GameObject parent = null, float x = 0, float y = 0)
        {
            var go = Go(name, parent, x, y);
            var calc = go.AddComponent<CalcSysScript>();
            var human = Go("RootHuman", go);
            calc.goRootHuman = human;
            calc.SR_Legs = Go("SR_Legs", human).AddComponent<SpriteRenderer>();
            calc.SR_Body = Go("SR_Body", human).AddComponent<SpriteRenderer>();
            calc.SR_Face = Go("SR_Face", human).AddComponent<SpriteRenderer>();
            calc.SR_Accesory = Go("SR_Accesory", human).AddComponent<SpriteRenderer>();
            calc.SR_Helmet = Go("SR_Helmet", human).AddComponent<SpriteRenderer>();
            calc.SR_Weapon = Go("SR_Weapon", human).AddComponent<SpriteRenderer>();
            var alt = Go("RootAlt", go);
            alt.SetActive(false);
            calc.goRootAlt = alt;
            return calc;
        }
    }
}

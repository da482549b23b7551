/*
 * Holds the sound clips and mixer groups, reachable through the static _inst that is set when the
 * component is constructed. Each frame, Update keeps a rain loop alive while PlayRainingSFX is on
 * and keeps dungeon music playing while shouldLoopRandomMusic is on. In both cases it spawns a new
 * SoundPlayerScript when the previous one is missing or its object is inactive.
 * CheckEnableDisableSoundsBasedOnSettings applies the saved music and sound toggles to the
 * listener and the mixer.
 */
using UnityEngine;
using UnityEngine.Audio;

public class ScriptSFXManager : MonoBehaviour {

	public AudioMixer audioMixer;

	public static ScriptSFXManager _inst;
	public AudioClip soundWin;
	public AudioClip soundWoodChopping;
	public AudioClip soundOpenDoor;
	public AudioClip soundSlayed;
	public AudioClip soundRaining;
    public AudioClip thunder;

	public AudioClip soundFreakout;
	public AudioClip soundBriefRock;
	public AudioClip soundGrab;
	public AudioClip soundCriticalHit;
	public AudioClip soundMeleeHit;

    /// <summary>
    /// Kept between frames so the setter can pause and resume this same player instead of spawning
    /// a new one.
    /// </summary>
    private SoundPlayerScript goSoundRaining;

	public SoundPlayerScript goMusic;
	public AudioClip[] music;
	public AudioClip soundMusicWarIntroSong;
	public AudioClip soundBip;

	private bool playRainingSFX;
	public bool PlayRainingSFX
	{
		set
		{
			// Turning rain off pauses rather than stops, so turning it back on resumes the same
			// player; Update still spawns one if none is active.
			if (!value)
			{
				// not playing the sound
				if (goSoundRaining != null)
				{
					// pause it for later use
					goSoundRaining.Pause();
				}
			}
			else
			{
				// start playing the sound
				if (goSoundRaining != null)
				{
					goSoundRaining.Resume();
				}
			}

			playRainingSFX = value;
		}
	}
    public bool disableRainSound;
    public bool disableMusicLoopPlayDungeon;
    public static bool shouldLoopRandomMusic = true;

	public ScriptSFXManager()
	{
		_inst = this;
	}

    public AudioMixerGroup audioMixerGroup_Music, audioMixerGroup_SFX;

	public void Awake() {
    }

	private void Update() {

		// enable/disable raining sound
		if (!disableRainSound)
		{
			if (playRainingSFX)
			{
				// An inactive object counts the same as a missing one, so a finished or disabled
				// rain player is replaced, at volume 0.1 at the camera position.
				if (goSoundRaining == null || !goSoundRaining.gameObject.activeSelf)
				{
					goSoundRaining = SoundPlayerScript.Spawn_SoundPlayer_AsSFX(
						soundRaining,
						Camera.main.transform.position,
                        0.1f);
				}
			}
		}

        // loop random music if needed
        if (!disableMusicLoopPlayDungeon)
        {
            // This flag is static, so every instance of the manager shares it.
            if (ScriptSFXManager.shouldLoopRandomMusic)
            {
                if (goMusic == null || !goMusic.gameObject.activeSelf)
                {
                    goMusic = SoundPlayerScript.Spawn_SoundPlayer_AsMusic(
                        SoundHelper.GetAudioClip("music/gameplay/dungeon/1"),
                        Camera.main.transform.position,
                        0.6f,
                        true
                        );
                }
            }
        }
	}

    /// <summary>
    /// Reads _inst, so an instance must already exist when this is called.
    /// </summary>
    public static void CheckEnableDisableSoundsBasedOnSettings()
    {
        // ok, if we are disabling all sounds, mute just that
        if (!DataManager.playerData.setting_EnableMusic &&
            !DataManager.playerData.setting_EnableSound)
        {
            // With both toggles off, the global listener volume is zeroed, which silences
            // everything without touching the mixer.
            AudioListener.volume = 0f;
        }
        else
        {
            // otherwise, set the volume to on and check what to mute/unmute
            AudioListener.volume = 1f;

            if (DataManager.playerData.setting_EnableMusic)
            {
                ScriptSFXManager._inst.audioMixer.SetFloat("groupVol_Music", 0f);
            }
            else
            {
                // Setting the exposed mixer parameter to -80 dB effectively mutes the group; 0 dB
                // leaves it at full level.
                ScriptSFXManager._inst.audioMixer.SetFloat("groupVol_Music", -80f);
            }

            if (DataManager.playerData.setting_EnableSound)
            {
                ScriptSFXManager._inst.audioMixer.SetFloat("groupVol_SFX", 0f);
            }
            else
            {
                ScriptSFXManager._inst.audioMixer.SetFloat("groupVol_SFX", -80f);
            }
        }
    }
}

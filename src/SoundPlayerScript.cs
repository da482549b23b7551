using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Pooled audio player of one clip. It returns itself to the pool in the first Update in which its
/// source is neither playing nor paused.
/// </summary>
public class SoundPlayerScript : MonoBehaviour {

	public static SoundPlayerScript _inst;

	// A paused player is not playing, yet it waits for Resume instead of going back to the pool.
	bool isPaused;

	void Update()
	{
		if (!audioSource.isPlaying && !isPaused)
		{
			Kill();
		}
	}

	public SoundPlayerScript()
	{
		// Every constructed instance overwrites _inst, so the mixer groups are read from whichever
		// instance was constructed last.
		_inst = this;
	}

	public AudioMixerGroup audioMixedGroup_SFX;
	public AudioMixerGroup audioMixedGroup_Music;

	public AudioSource audioSource;

	public AudioMixer audioMixer_SFX;
	public AudioMixer audioMixer_Music;

	public void Init(AudioClip audioClip, Vector3 posToPlace, float volume, bool shouldLoop, AudioMixerGroup audioMixerGroup)
	{
		//	AUDIOSOURCE CAN BE DISABLED, AUDIOCLIP OF OLD CAN CONFLIT!!!

		transform.parent = null;
		transform.position = posToPlace;
		// The clip is assigned and played, so shouldLoop repeats it and Resume continues it.
		isPaused = false;
		audioSource.clip = audioClip;
		audioSource.volume = volume;
		audioSource.Play();
		audioSource.loop = shouldLoop;
		audioSource.outputAudioMixerGroup = audioMixerGroup;
	}

	public void Init_AsSFX(AudioClip audioClip, GameObject goToAttach, float volume, bool shouldLoop)
	{
    Init(audioClip, new Vector3(0,0,0), volume, shouldLoop, _inst.audioMixedGroup_SFX);
		// Placed at the origin first, then attached with a zero offset so the sound follows
		// goToAttach.
		CameraHelper.AttachGameOjectToGameObject(gameObject, goToAttach, new Vector3());
	}

	/////	STATICS

	public static SoundPlayerScript Spawn_SoundPlayer_AsSFX(AudioClip audioClip, Vector3 pos, float volume = 1f)
	{
		GameObject go = GamePoolableManager.GetPrefabInst(GamePoolableObjects.SoundPlayer);
		SoundPlayerScript soundPlayerScript = go.GetComponent<SoundPlayerScript>();

		soundPlayerScript.Init(audioClip, pos, volume, false, _inst.audioMixedGroup_SFX);

		return soundPlayerScript;
	}

	public static SoundPlayerScript Spawn_SoundPlayer_AsSFX(AudioClip audioClip, Vector3 pos, float volume, bool shouldLoop)
	{
		GameObject go = GamePoolableManager.GetPrefabInst(GamePoolableObjects.SoundPlayer);
		SoundPlayerScript soundPlayerScript = go.GetComponent<SoundPlayerScript>();
		
		soundPlayerScript.Init(audioClip, pos, volume, shouldLoop, _inst.audioMixedGroup_SFX);
		
		return soundPlayerScript;
	}

	public static SoundPlayerScript Spawn_SoundPlayer_AsMusic(AudioClip audioClip, Vector3 pos, float volume, bool shouldLoop)
	{
		GameObject go = GamePoolableManager.GetPrefabInst(GamePoolableObjects.SoundPlayer);
		SoundPlayerScript soundPlayerScript = go.GetComponent<SoundPlayerScript>();
		
		soundPlayerScript.Init(audioClip, pos, volume, shouldLoop, _inst.audioMixedGroup_Music);
		
		return soundPlayerScript;
	}

  public void Kill()
  {
    GamePoolableManager.Recycle(gameObject);
  }

  public void Pause()
  {
    audioSource.Pause();
    isPaused = true;
  }

  /// <summary>
  /// Play on the paused source continues the clip that Init assigned.
  /// </summary>
  public void Resume()
  {
    audioSource.Play();
    isPaused = false;
  }
}

using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Pooled one-shot audio player. It returns itself to the pool in the first Update in which its
/// source is not playing.
/// </summary>
public class SoundPlayerScript : MonoBehaviour {

	public static SoundPlayerScript _inst;

	void Update()
	{
		if (!audioSource.isPlaying)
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
		transform.position = new Vector3(posToPlace.x, posToPlace.y, posToPlace.z);
		// PlayOneShot ignores the loop flag set after it, so shouldLoop does not repeat this clip.
		audioSource.PlayOneShot(audioClip, volume);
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
  }

  /// <summary>
  /// Play restarts the source's assigned clip, not clips started with PlayOneShot.
  /// </summary>
  public void Resume()
  {
    audioSource.Play();
  }
}

using UnityEngine;

public class ScriptPersistentMusic : MonoBehaviour {

		public AudioClip clipMusicIntro;

		private AudioSource audioSource;

		/// <summary>
		/// Set in the constructor only while no instance is kept, so _inst stays the first one.
		/// </summary>
		public static ScriptPersistentMusic _inst;

		public ScriptPersistentMusic() {
				if (_inst == null) {
						_inst = this;
				}
		}

		void Awake() {
				// A duplicate created by reloading a scene is destroyed, and the first instance is
				// kept across loads.
				if (_inst != null && _inst != this) {
						Destroy(gameObject);
						return;
				}else{
						DontDestroyOnLoad(gameObject);
				}
		}

		// Use this for initialization
		void Start () {
				audioSource = GetComponent<AudioSource>();
		}
	
		// Update is called once per frame
		void Update () {
		}

		/// <summary>
		/// Toggling the object through Enable or Disable always stops any music that is playing.
		/// </summary>
		void OnEnable() {
				if(audioSource != null && audioSource.isPlaying) {
						audioSource.Stop();
				}
		}

		void OnDisable() {
				if(audioSource != null && audioSource.isPlaying) {
						audioSource.Stop();
				}
		}

		/// <summary>
		/// Restarts the intro clip at 75% volume; it needs _inst and its AudioSource to exist
		/// first.
		/// </summary>
		public static void PlayIntroMusic() {
				if(_inst.audioSource.isPlaying) {
						_inst.audioSource.Stop();
				}
				_inst.audioSource.PlayOneShot(_inst.clipMusicIntro, 0.75f);
		}

		public static void Enable() {
				_inst.gameObject.SetActive(true);
		}

		public static void Disable() {
				_inst.gameObject.SetActive(false);
		}
}

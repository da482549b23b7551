using UnityEngine;

public class ScriptRecycleOnParticleEffectPlayStop : MonoBehaviour {

		public ParticleSystem ps;

		// Use this for initialization
		void Start () {
	
		}
	
		// Update is called once per frame
		void Update () {
				// Recycles as soon as the particle system stops, so the system must already be
				// playing when it is enabled.
				if(!ps.isPlaying) {
						GamePoolableManager.Recycle(gameObject);
				}
		}
}

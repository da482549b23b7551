/*
 * Tracks a player's spell points, up to 3; one point is gained each time a 20-second timer
 * completes, and only while the owner knows at least one spell. ManualUpdate must be called from
 * outside, since this class has no Update. Reset clears the buttons, sets the shared touch index
 * to 1 and plays a random note.
 */
using UnityEngine;

public class ScriptPlayerSpellSystem : MonoBehaviour {

		public static int btnTouchIndex = 0;

		public int currentSpellPoints;
		public Timer timerRechargeSpellPoints = new Timer();
		public PlayerScript owner;
		public ScriptSpellSystemBtn[] arrButtons;

		public AudioClip[] arrNotesSounds;

		public void Init() {
				timerRechargeSpellPoints.Reset(20f);
				currentSpellPoints = 0;
		}

		public void Reset() {
				foreach(var btn in arrButtons) {
						btn.Reset();
				}
				btnTouchIndex = 1;
				SoundPlayerScript.Spawn_SoundPlayer_AsSFX(arrNotesSounds[UnityEngine.Random.Range(0,arrNotesSounds.Length)], Camera.main.transform.position,1f);
		}

		public void ManualUpdate() {
				if(currentSpellPoints < 3 && owner.dicSpellsKnown.Count > 0) {
						// Each true result from the timer's Update adds one point.
						if(timerRechargeSpellPoints.Update()) {
								currentSpellPoints++;
						}
				}
		}
}

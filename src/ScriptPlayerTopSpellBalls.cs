/*
 * Shows the spell system's point count on three indicator slots. The backgrounds appear only when
 * the owner knows at least one spell, and for n points the first n markers are on. Refresh runs at
 * Start and on every physics step once the owner is inited, and it calls SetActive only when the
 * shown state differs from the wanted one.
 */
using UnityEngine;

public class ScriptPlayerTopSpellBalls : MonoBehaviour {

		public ScriptPlayerSpellSystem spellSystem;
		public GameObject goSkillBackground_1;
		public GameObject goSkillBackground_2;
		public GameObject goSkillBackground_3;
		public GameObject goSkillEnabled_1;
		public GameObject goSkillEnabled_2;
		public GameObject goSkillEnabled_3;

		// Use this for initialization
		void Start () {
				// Markers start hidden; Refresh then turns on the ones that the current points
				// call for.
				goSkillEnabled_1.SetActive(false);
				goSkillEnabled_2.SetActive(false);
				goSkillEnabled_3.SetActive(false);
				Refresh();
		}
	
		void FixedUpdate () {
				if(!spellSystem.owner.IsInited) {
						return;
				}
				Refresh();
		}

		private void Refresh() {
				// With no known spells, all six objects are hidden; the state of background 1
				// alone is taken as the sign that they are shown.
				if(spellSystem.owner.dicSpellsKnown.Count == 0) {
						if(goSkillBackground_1.activeSelf) {
								goSkillEnabled_3.SetActive(false);
								goSkillEnabled_2.SetActive(false);
								goSkillEnabled_1.SetActive(false);
								goSkillBackground_1.SetActive(false);
								goSkillBackground_2.SetActive(false);
								goSkillBackground_3.SetActive(false);
						}
						return;
				}else{
						// The backgrounds are always switched together, so the first one's state
						// stands for all three.
						if(!goSkillBackground_1.activeSelf) {
								goSkillBackground_1.SetActive(true);
								goSkillBackground_2.SetActive(true);
								goSkillBackground_3.SetActive(true);
						}
				}

				// For example, 2 points turn markers 1 and 2 on and marker 3 off; a count outside
				// 0 to 3 leaves every marker as it is.
				if(spellSystem.currentSpellPoints == 1) {
						if(goSkillEnabled_3.activeSelf || goSkillEnabled_2.activeSelf || !goSkillEnabled_1.activeSelf) {
								goSkillEnabled_3.SetActive(false);
								goSkillEnabled_2.SetActive(false);
								goSkillEnabled_1.SetActive(true);
						}
				}else if(spellSystem.currentSpellPoints == 2) {
						if(goSkillEnabled_3.activeSelf || !goSkillEnabled_2.activeSelf || !goSkillEnabled_1.activeSelf) {
								goSkillEnabled_3.SetActive(false);
								goSkillEnabled_2.SetActive(true);
								goSkillEnabled_1.SetActive(true);
						}
				}
				if(spellSystem.currentSpellPoints == 3) {
						if(!goSkillEnabled_3.activeSelf || !goSkillEnabled_2.activeSelf || !goSkillEnabled_1.activeSelf) {
								goSkillEnabled_3.SetActive(true);
								goSkillEnabled_2.SetActive(true);
								goSkillEnabled_1.SetActive(true);
						}
				}
				if(spellSystem.currentSpellPoints == 0) {
						if(goSkillEnabled_3.activeSelf || goSkillEnabled_2.activeSelf || goSkillEnabled_1.activeSelf) {
								goSkillEnabled_3.SetActive(false);
								goSkillEnabled_2.SetActive(false);
								goSkillEnabled_1.SetActive(false);
						}
				}
		}
}

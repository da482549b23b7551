/*
 * Shows a left or right footprint sprite turned to the walking angle, lets
 * SpriteRendererDisappearScript fade it, and returns it to the pool once that fade reports it has
 * finished. A static list of active footprints makes each new one fainter the more footprints are
 * on screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class BloodStepScript : MonoBehaviour {

		/// <summary>
		/// Shared by all instances; Init adds entries and Update removes them only when the fade
		/// finishes.
		/// </summary>
		private static List<BloodStepScript> listActiveInstances = new List<BloodStepScript>();

		public Sprite spriteStepLeft;
		public Sprite spriteStepRight;

		private SpriteRenderer spriteRenderer;
		private SpriteRendererDisappearScript srDissapear;

		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
				if(srDissapear.HasFinished) {
						if(listActiveInstances.Contains(this)) {
								listActiveInstances.Remove(this);
						}
						GamePoolableManager.Recycle(gameObject);
				}
		}

		/// <summary>
		/// Must run before the first Update, because Update reads srDissapear, which is only
		/// fetched here.
		/// </summary>
		public void Init(bool isLeftStep, float angle) {
				if(spriteRenderer == null) {
						spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
						srDissapear = gameObject.GetComponent<SpriteRendererDisappearScript>();
				}
				if(!listActiveInstances.Contains(this)) {
						listActiveInstances.Add(this);
				}
				float lifeSpan = 5f;
				// The life span is 5 seconds, and the second argument is half of it.
				srDissapear.Init(lifeSpan, lifeSpan / 2f); 
				// The given angle is lowered by 90 degrees before it is used as the z rotation.
				angle -= 90f;
				if(isLeftStep) {
						spriteRenderer.sprite = spriteStepLeft;
				}else{
						spriteRenderer.sprite = spriteStepRight;
				}
				transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, angle);
				// Each active footprint, this one included, lowers opacity by 0.05, up to 0.8; for
				// example, 4 active footprints give maxAlpha 0.8, and 16 or more hit the cap and
				// give 0.2.
				float decreaseOpacityOfInstances = listActiveInstances.Count * 0.1f * 0.5f;
				decreaseOpacityOfInstances = decreaseOpacityOfInstances > 0.8f ? 0.8f : decreaseOpacityOfInstances;
				float targetOpacity = 1f - decreaseOpacityOfInstances;
				srDissapear.maxAlpha = targetOpacity;
				srDissapear.RefreshSpriteColor();
		}
}

/*
 * Plays a blood splash animation, then, once the animator reaches its "End" state, swaps in a
 * random still floor sprite, moves it to the floor sorting layer, fades its alpha over the second
 * half of the floor duration and returns the object to the pool. Update does nothing until Init
 * sets isInit, so Init must be called on every reuse from the pool. When the main player touches
 * it, the player's blood-step handling is triggered.
 */
using UnityEngine;

public class BloodSpawnScript : MonoBehaviour {

		public Sprite[] spritesForBloodEnd;

		private bool isInit;
		private Animator animator;
		SpriteRenderer spriteRenderer;
		private bool isOnEndPhase = false;
		private float secondsElapsed;
		/// <summary>
		/// How long, in seconds, the floor sprite stays after the animation ends; secondsElapsed
		/// counts toward it only during the end phase.
		/// </summary>
		private float bloodFloorDurationSeconds;

		// Use this for initialization
		void Start () {
				
		}

		public void Init(float bloodFloorDurationSeconds) {
				isInit = true;
				isOnEndPhase = false;
				secondsElapsed = 0f;
				this.bloodFloorDurationSeconds = bloodFloorDurationSeconds;
				// Components are looked up on the first Init only; later reuses from the pool keep
				// the cached references.
				if(animator == null) {
						animator = GetComponent<Animator>();
				
						spriteRenderer = GetComponent<SpriteRenderer>();
				}
				animator.enabled = true;
				// Rebind restarts the animator from its default state, so a reused object plays
				// the splash again instead of staying in End.
				animator.Rebind();
				// Sets alpha back to 1, because the previous use faded it to 0.
				spriteRenderer.color = new Color (spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, 1f);
				GameManagerScript.ChangeSpriteSortingLayer(spriteRenderer, "Effects");
		}

		// Update is called once per frame
		void Update () {
				if(!isInit) {
						return;
				}

				AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
				// The isOnEndPhase check makes the sprite swap happen once per Init; after that
				// the animator is off.
				if(!isOnEndPhase && stateInfo.IsName("End")) { 
						isOnEndPhase = true;
						var spriteIndex = UnityEngine.Random.Range(0, spritesForBloodEnd.Length);
						spriteRenderer.sprite = spritesForBloodEnd[spriteIndex];
						// Turning the animator off stops it from overwriting the chosen sprite.
						animator.enabled = false;
						GameManagerScript.ChangeSpriteSortingLayer(spriteRenderer, "FloorBlood");
				}else if(isOnEndPhase) {
						secondsElapsed += Time.deltaTime;
						float midDuration = bloodFloorDurationSeconds / 2f;
						if(secondsElapsed > bloodFloorDurationSeconds) {
								// Clearing isInit stops Update from running on this object before
								// it is recycled.
								isInit = false;
								GamePoolableManager.Recycle(gameObject);
						}else if(secondsElapsed >= midDuration) {
								// Alpha falls linearly from 1 at the midpoint to 0 at the end; for
								// example, with a duration of 10 and 7.5 elapsed, mid is 5 and
								// alpha is (5 - 2.5) / 5 = 0.5.
								float value = (midDuration - (secondsElapsed - midDuration)) / midDuration;
								spriteRenderer.color = new Color (spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, value);
						}
				}
		}

		void OnTriggerEnter2D(Collider2D other) {
				var playerScript = other.GetComponent<PlayerScript>();
				if(playerScript != null && playerScript.isMainPlayer) {
						GameManagerScript._inst._MainPlayer.StepBlood();
				}
		}
}

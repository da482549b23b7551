/*
 * Moves a pooled melee hit visual toward a target in straight steps each physics step, then snaps
 * to the target, spawns a punch-hit effect, plays the melee hit sound and recycles itself. Init
 * stores start and target, picks a random sign and side offset, and chooses a base rotation from
 * the compass direction of travel. While the effect moves, a child visual root is tilted by an
 * animation curve sampled on progress and shifted sideways by an offset that shrinks to zero at
 * the target. Spawn takes an instance from the pool, and Init must follow before FixedUpdate moves
 * it.
 */
using UnityEngine;

public class ScriptHittingEffect : MonoBehaviour {

		public AnimationCurve animCurve;
		private Vector2 startWorldPos;
		private Vector2 targetWorldPos;
		public GameObject goForwardVector;
		private float speed;
		private CardinalDirections directionHeading;
		public GameObject goRootVFX;
		/// <summary>
		/// Set per axis in Init to a random value in [-1, 1] in steps of 0.01; it scales the
		/// sideways offset of the visual root.
		/// </summary>
		private Vector2 modForDeviationDist;
		/// <summary>
		/// A random sign from Init that sets which way the curve tilts the visual.
		/// </summary>
		private float modRot;
		private Vector3 baseRot;

		// Use this for initialization
		void Start () {
		
		}
	
		void FixedUpdate () {
				MoveTowardsTarget ();
		}

		private void MoveTowardsTarget() {
				Vector2 posV2 = transform.position;
				Vector2 targetV2 = targetWorldPos;
				float distance = Vector2.Distance(posV2, targetV2);
				// The arrival threshold is twice the step length, so the effect snaps onto the
				// target instead of stepping past it.
				if(Mathf.Abs(distance) <= TimeHelper.ConvertToTimedValue(speed * 2f)) {
						transform.position = new Vector3(targetWorldPos.x, targetWorldPos.y, transform.position.z);
						GameManagerScript._inst.SpawnEffectsPunchHit(targetWorldPos.x,targetWorldPos.y);
						SoundPlayerScript.Spawn_SoundPlayer_AsSFX(ScriptSFXManager._inst.soundMeleeHit, transform.position, 1f);
						GamePoolableManager.Recycle(gameObject);
				}else{
						var diff = targetV2 - posV2;
						diff.Normalize();
						diff.x *= TimeHelper.ConvertToTimedValue(speed);
						diff.y *= TimeHelper.ConvertToTimedValue(speed);
						transform.position = new Vector3(transform.position.x + diff.x, transform.position.y + diff.y, transform.position.z);
				}

				float distFromStart = Vector2.Distance(startWorldPos, targetV2);
				// The fraction goes from 1 at the start to 0 at the target; for example, starting
				// 4 units away and now 1 unit away gives 0.25, so the curve is sampled at 0.75 and
				// the sideways offset is 0.0125 times modForDeviationDist.
				float fractionOfDistLeft = distance/distFromStart;
				float keyTimeValue = Mathf.Clamp(1f-fractionOfDistLeft,0f,1f);
				float animCurveVal = animCurve.Evaluate(keyTimeValue); 

				Vector3 curLocalEulers = goRootVFX.transform.localEulerAngles;
				// The tilt is the curve value times 15 degrees, signed by modRot, and is added to
				// both y and z of baseRot.
				float deviation = animCurveVal * 15f * modRot;
				float deviationDist = fractionOfDistLeft * 0.05f;
				goRootVFX.transform.localEulerAngles = new Vector3(baseRot.x, baseRot.y + deviation, baseRot.z + deviation);
				goRootVFX.transform.localPosition = new Vector3(deviationDist * modForDeviationDist.x, deviationDist * modForDeviationDist.y, goRootVFX.transform.localPosition.z);
		}

		public void Init(float startWorldPosX, float startWorldPosY, float targetWorldPosX, float targetWorldPosY, float speed) {
				startWorldPos = new Vector2(startWorldPosX, startWorldPosY);
				transform.position = startWorldPos;
				targetWorldPos = new Vector2(targetWorldPosX, targetWorldPosY);
				this.speed = speed;
				modForDeviationDist = new Vector2(UnityEngine.Random.Range(0,101) / 100f * RandomHelper.GetRandPosNegFloat(), UnityEngine.Random.Range(0,101) / 100f * RandomHelper.GetRandPosNegFloat());
				modRot = RandomHelper.GetRandPosNegFloat();
				Vector2 p1 = transform.position;
				Vector2 p2 = targetWorldPos;
				directionHeading = VectorHelper.CalculateDirection (p1, p2);

				float x = 0f;
				float y = 0f;
				float z = 0f;
				// Each compass heading gets its own base rotation: North and the west-facing cases
				// turn y by 180 degrees, and z tilts by 45 or 90 degrees; East keeps zero
				// rotation.
				switch(directionHeading) {
				case CardinalDirections.North:
						y = 180f;
						z = 90f;
						break;
				case CardinalDirections.NorthEast:
						z = 45f;
						break;
				case CardinalDirections.East:
						break;
				case CardinalDirections.SouthEast:
						y = 0f;
						z = -45f;
						break;
				case CardinalDirections.South:
						z = -90f;
						break;
				case CardinalDirections.SouthWest:
						y = -180;
						z = -45f;
						break;
				case CardinalDirections.West:
						y = -180f;
						break;
				case CardinalDirections.NorthWest:
						y = -180;
						z = 45f;
						break;
				}
				baseRot = new Vector3(x, y, z);
		}

		/// <summary>
		/// Returns the component of a pooled instance; the caller must call Init on it.
		/// </summary>
		public static ScriptHittingEffect Spawn() {
				var go = GamePoolableManager.GetPrefabInst(GamePoolableObjects.HittingEffect);
				return go.GetComponent<ScriptHittingEffect>();
		}
}

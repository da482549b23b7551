/*
 * Pushes a pooled projectile with physics forces in a fixed direction toward a target point. The
 * bullet ends when its life span runs out, when it is over an unwalkable tile, or when it hits a
 * player that isn't its owner. Init sets all state and applies a first push; Update counts time
 * and checks the tile, and FixedUpdate adds force and turns the sprite only after Update has run
 * once. On hitting a player, the balancing library adjusts the damage by range, and the hit
 * carries the shot's critical and cripple data.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

		private PlayerScript owner;
		private Rigidbody2D rb;
		private Vector2 target;
		private float speed;
		private float secLifeSpan;
		/// <summary>
		/// The first Update after Init sets this; until then FixedUpdate adds no force, so the
		/// first physics step gets only the push from Init.
		/// </summary>
		private bool hasUpdatedOnce = false;
		public int totalATK;
		private int range;

		private bool isCriticalHit;

		private WeaponAttackMode wepAttackModeUsed;
		private bool isCrippleHit;
		private CrippleType crippleIntention;

		private float secondsAlive;
		private Vector2 vecDirectionScalar;

		public bool isAlive = false;
		/// <summary>
		/// Tile coordinates of the firing point, computed in Init from the world position.
		/// </summary>
		public int initialVPosX = 0;
		public int initialVPosY = 0;

		// Use this for initialization
		void Start () {
	
		}

		public void Init(GameObject owner, Vector3 pos, Vector2 target, float speed, float secLifeSpan, int totalATK, int range, bool isCriticalHit,
		                 WeaponAttackMode wepAttackModeUsed, bool isCrippleHit, CrippleType crippleIntention)
		{
				this.wepAttackModeUsed = wepAttackModeUsed;
				// The owner must carry a PlayerScript; OnTriggerEnter2D compares against its
				// gameObject and reads its fields.
				this.owner = owner.GetComponent<PlayerScript>();
				if(rb == null) {
						rb = GetComponent<Rigidbody2D>();
				}
				transform.position = pos;
				this.target = target;
				this.speed = speed;
				this.secLifeSpan = secLifeSpan;
				this.isCriticalHit = isCriticalHit;
				this.isCrippleHit = isCrippleHit;
				this.crippleIntention = crippleIntention;
				secondsAlive = 0f;
				isAlive = true;
				hasUpdatedOnce = false;
				this.totalATK = totalATK;
				this.range = range;

				TileManagerScript.ConvertWorldSpaceToVirtualPos(pos.x, pos.y, out initialVPosX, out initialVPosY);
				Vector2 p1 = transform.position;
				// The direction is fixed when the bullet is fired: a unit vector from the spawn
				// point to the target, so the target sets only the heading, not a stopping point.
				Vector2 targetScalar = target - p1;
				targetScalar.Normalize();
				vecDirectionScalar = targetScalar;
				// This first push is 60 times the force FixedUpdate adds each step.
				rb.AddForce(vecDirectionScalar * speed * 60f);
		}
	
		void FixedUpdate () {
				if(!isAlive) {
						return;
				}
				if(!hasUpdatedOnce) {
						return;
			} 
			rb.AddForce(vecDirectionScalar * speed);
				var zero = new Vector2(0f,0f);
				var angle = VectorHelper.GetAngle(zero, vecDirectionScalar);
				// Turns the sprite to the angle of the direction vector, measured from the origin.
				transform.localEulerAngles = new Vector3(0, 0, angle);
		}

		// Update is called once per frame
		void Update () {
				if(!isAlive) {
						return;
				}
				if(!hasUpdatedOnce) {
						hasUpdatedOnce = true;
				}
				secondsAlive += Time.deltaTime;
				Vector2 virtPos = GameUtils.GetVirtualPos(gameObject);
		
			if(secondsAlive > secLifeSpan) {
						Kill();
				}
		
				// The virtual position is cast to integer tile indices; a tile that is not
				// walkable, with players standing on it ignored, spawns a miss effect and ends the
				// bullet.
				bool isTileWalkable = TileManagerScript.IsWalkableIgnoringPlayerOccupation((int)virtPos.x,(int)virtPos.y);
				if(!isTileWalkable) {
					GameManagerScript._inst.SpawnEffectsGunShootMiss(transform.position.x,transform.position.y);
					Kill ();
				}
		}

		void OnTriggerEnter2D(Collider2D other) {
				// A trigger from an inactive object ends the bullet without any hit.
				if(!other.gameObject.activeSelf) {
						Kill();
						return;
				}
				if(other.gameObject != owner.gameObject) {
					//Section for hitting other gameobjects like barrels:
						ScriptWoodenBarrel otherWoodenBarrel = other.GetComponent<ScriptWoodenBarrel>();
						if(otherWoodenBarrel != null) {
								bool died = false;
								// A barrel takes 1 point; the bullet stops here only if the barrel
								// died, otherwise it goes on to the player check below.
								otherWoodenBarrel.Hit(out died, 1, false);
								if(died) {
										GameManagerScript._inst.SpawnEffectsGunShootMiss(transform.position.x,transform.position.y);
										Kill();
										return;
								}
						}

						PlayerScript otherPlayerScript = other.GetComponent<PlayerScript>();
						// Players in an interaction state are passed through with no damage, and
						// the bullet keeps going.
						if(otherPlayerScript != null && !otherPlayerScript.isInteraction) {
							int modifiedATK = GBalancingLibrary.GetModifiedATKBasedOnRange(owner, this);
							otherPlayerScript.Hit(modifiedATK, GAttackType.SingleBullet,
							                      owner.isMainPlayer, owner.aggroChannel, owner.transform.position, isCriticalHit,
							                      wepAttackModeUsed, isCrippleHit, crippleIntention,
							                      Color.red, Color.white, true);
							 Kill();
						}
				}
		}

		public void Kill() {
				// Setting isAlive to false stops both Update and FixedUpdate until the next Init.
				isAlive = false;
				GamePoolableManager.Recycle(gameObject);
		}
}

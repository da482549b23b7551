/*
 * Drives a pooled grenade that is thrown toward a touched world point and explodes after a fixed
 * fuse. Init starts a 1.5 s timer, stores the thrower's side, damage and aggro channel, fetches
 * the physics components on first use, and pushes the body toward the target. FixedUpdate keeps
 * steering until the grenade's virtual cell matches the target's cell, then stops it and zeroes
 * the constant force. Update waits only on the fuse, so the blast comes when the timer fires,
 * whether or not the target was reached; it then damages the colliders in range and recycles the
 * object.
 */
using UnityEngine;

public class ScriptFragGrenade : MonoBehaviour
{
    private Timer timer = new Timer();

	public Rigidbody2D rb;
	private ConstantForce2D constForce2D;
    private CircleCollider2D circleCollider2D;
    private bool initedByPlayer;
    private Vector2 initialPos;
	/// <summary>
	/// Original ConstantForce2D settings. They are saved on the first Init so that each reuse from
	/// the pool can restore what FixedUpdate zeroes on arrival.
	/// </summary>
	private Vector2 relativeForce;
	private Vector2 force;
	private float torque;
	private Vector2 worldSpaceTouch;
	private bool reached;
	private int totalATK;
    public AudioClip soundExplosion;
    public float volume;
    private PlayerScript.AggroChannel aggroChannel;
	
	// Update is called once per frame
	void Update ()
    {
        if (timer.Update())
        {
            GameManagerScript._inst.Spawn_VFX_Explosion(transform.position.x, transform.position.y);
            // The blast only looks at the Player and Enemies layers. Its radius comes from the AOE
            // child collider, not from the grenade body.
            int mask = (1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Enemies"));
            Collider2D[] hitColliders = Physics2D.OverlapCircleAll((Vector2)transform.position, circleCollider2D.radius, mask);
            for (int i = 0; i < hitColliders.Length; i++)
            {
                if (hitColliders[i].gameObject != null)
                {
                    PlayerScript targetPlayer = hitColliders[i].gameObject.GetComponent<PlayerScript>();
                    // initialPos, the grenade's position when Init ran, is passed as the attack
                    // origin rather than the blast point.
                    targetPlayer.Hit(totalATK, GAttackType.AoE_Weapon, initedByPlayer, aggroChannel, initialPos, false, WeaponAttackMode.None, false, CrippleType.None, Color.red, Color.white, true);
                }
            }
            SoundPlayerScript.Spawn_SoundPlayer_AsSFX(soundExplosion, transform.position, initedByPlayer ? 1.0f : 0.5f);
            GamePoolableManager.Recycle(gameObject);
        }
    }

    private void FixedUpdate()
    {
        if (reached == true)
			return;
		int myX, myY, touchedX, touchedY;
		TileManagerScript.ConvertWorldSpaceToVirtualPos(transform.position.x, transform.position.y, out myX, out myY);
		TileManagerScript.ConvertWorldSpaceToVirtualPos(worldSpaceTouch.x, worldSpaceTouch.y, out touchedX, out touchedY);
		int diffX = Mathf.Abs(myX - touchedX);
		int diffY = Mathf.Abs(myY - touchedY);
        Vector2 directionVector = (worldSpaceTouch - (Vector2)transform.position).normalized;
        // Arrival is judged on the virtual cells both points convert to, so steering ends as soon
        // as the grenade enters the target's cell, not at the exact touch point.
        if (diffX > 0 || diffY > 0)
        {
            rb.AddForce(directionVector);
        }
        else
        {
            // We exactly reached the target point
            reached = true;
            rb.velocity = new Vector2(0, 0);
            constForce2D.relativeForce = new Vector2(0, 0);
            constForce2D.force = new Vector2(0, 0);
            constForce2D.torque = 0;
            rb.isKinematic = true;
            rb.isKinematic = false;
        }
	}

    public void Init(Vector2 worldSpaceTouch, int totalATK, bool initedByPlayer, PlayerScript.AggroChannel aggroChannel)
    {
        timer.Reset(1.5f);
        this.initedByPlayer = initedByPlayer;
        initialPos = transform.position;
        this.totalATK = totalATK;
        this.aggroChannel = aggroChannel;
        // Components are looked up only while rb is still null, so later pooled reuses skip the
        // lookups.
        if (rb == null)
        {
            constForce2D = GetComponent<ConstantForce2D>();
            rb = GetComponent<Rigidbody2D>();
            circleCollider2D = transform.Find("AOE").GetComponent<CircleCollider2D>();
            relativeForce = constForce2D.relativeForce;
            force = constForce2D.force;
            torque = constForce2D.torque;
        }
        this.worldSpaceTouch = worldSpaceTouch;
        Vector2 directionVector = (worldSpaceTouch - (Vector2)transform.position).normalized;
        rb.AddForce(directionVector);
        // Restores the force settings that an earlier arrival zeroed. Without this, a reused
        // grenade would fly with no constant force.
        constForce2D.relativeForce = relativeForce;
        constForce2D.force = force;
        constForce2D.torque = torque;
        reached = false;
    }
}

using UnityEngine;

/// <summary>
/// Moves a pooled missile toward a target and explodes it on blocked terrain or on contact with an
/// enemy player. Init fetches the child objects once, stores the damage settings and rotates the
/// missile toward the target. FixedUpdate then pushes it along the forward child's direction.
/// Update checks the tile under the missile each frame and, when the missile must explode, damages
/// the colliders in range and calls Kill, which plays the sound and recycles.
/// </summary>
public class ScriptMissile : MonoBehaviour
{
    public AudioClip soundExplosion;

	private Vector2 target;
	private Rigidbody2D rb;
    private CircleCollider2D circleCollider2D;
	private int aoeATK;
	private float speed;
	private bool willBeCritical;
    private bool isAggresorMainPlayer;
	private Vector3 initialPos;
    private bool hasCollided = false;

    private float angleMov;
    private GameObject forwardVectorGO;

    private PlayerScript.AggroChannel aggroChannel;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
        // When it collides or hits an obstacle
        Vector2 pos = GameUtils.GetVirtualPos(gameObject);
        // The missile explodes once its virtual cell is not walkable, ignoring players standing on
        // the cell.
        bool isWalkable = TileManagerScript.IsWalkableIgnoringPlayerOccupation((int)pos.x, (int)pos.y);

        if (!isWalkable || hasCollided == true)
        {
            GameManagerScript._inst.Spawn_VFX_Explosion(transform.position.x, transform.position.y);
            int mask = (1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Enemies"));
            // The blast uses the AOE child collider's radius and the Player and Enemies layers,
            // like the grenade.
            Collider2D[] hitColliders = Physics2D.OverlapCircleAll((Vector2)transform.position, circleCollider2D.radius, mask);
            for (int i = 0; i < hitColliders.Length; i++)
            {
                if (hitColliders[i].gameObject != null)
                {
                    PlayerScript targetPlayer = hitColliders[i].gameObject.GetComponent<PlayerScript>();
                    // willBeCritical is passed through so every target in the blast gets the same
                    // critical flag.
                    targetPlayer.Hit(aoeATK, GAttackType.AoE_Weapon, isAggresorMainPlayer, aggroChannel, initialPos, willBeCritical, WeaponAttackMode.None, false, CrippleType.None, Color.red, Color.white, true);
                }
            }
            Kill();
        }
	}

    private void FixedUpdate()
    {
        Vector2 orig = transform.position;
        Vector2 dest = forwardVectorGO.transform.position;
        // Direction is taken from the missile to its ForwardVector child. After the rotation in
        // Init, this points toward the target, and the force is that unit vector times speed.
        Vector2 directionVector = dest - orig;
        directionVector.Normalize();
        rb.AddForce(directionVector * speed);
    }
	
	public void Init(PlayerScript caster, Vector2 target, float speed, int aoeATK, bool willBeCritical, PlayerScript.AggroChannel aggroChannel)
    {
        if (rb == null)
        {
            rb = GetComponent<Rigidbody2D>();
            circleCollider2D = transform.Find("AOE").GetComponent<CircleCollider2D>();
            forwardVectorGO = transform.Find("ForwardVector").gameObject;
        }
        this.target = target;
        this.speed = speed;
        this.aoeATK = aoeATK;
        this.willBeCritical = willBeCritical;
        // Decides whether the explosion sound plays at 1.0 or 0.5 volume in Kill, and is passed to
        // Hit as the attacker flag.
        isAggresorMainPlayer = caster.isMainPlayer;
        // initialPos is taken from the caster, not from the missile's own position.
        initialPos = caster.transform.position;
        // Rotate to face the point occupied by the touch (this is so the "forward vector" looks at the target)
        angleMov = VectorHelper.GetAngle((Vector2)transform.position, target);
        // The rotation must happen here, because FixedUpdate steers only by the forward child's
        // position.
        transform.localEulerAngles = new Vector3(0f, 0f, angleMov);

        this.aggroChannel = aggroChannel;
        // Reset for pooled reuse, so a recycled missile does not explode on its first frame.
        hasCollided = false;
    }

    public void Kill()
    {
        SoundPlayerScript.Spawn_SoundPlayer_AsSFX(soundExplosion, transform.position, isAggresorMainPlayer ? 1.0f : 0.5f);
        GamePoolableManager.Recycle(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        PlayerScript otherPlayer = other.GetComponent<PlayerScript>();
        // Only enemy players set the collision flag. Other triggers are ignored, and terrain is
        // handled in Update.
        if (otherPlayer != null && otherPlayer.isEnemyPlayer)
        {
            hasCollided = true;
        }
    }
}

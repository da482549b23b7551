/*
 * A pooled projectile that flies along the direction it was aimed at in Init and is removed when
 * it reaches an unwalkable tile or touches a player other than its caster. Init caches components,
 * stores the hit data and rotates the object toward the target. FixedUpdate then pushes it toward
 * its ForwardVector child on each physics step. On contact the stored damage, crit, miss and aggro
 * values go to the hit player, and Kill plays the hit sound and returns the object to the pool.
 */
using UnityEngine;

public class ScriptArrow : MonoBehaviour {

	public AudioClip soundHit;

	private PlayerScript caster;
	private Vector2 target;
	private Rigidbody2D rb;
	private CircleCollider2D circleCollider2D;
	private int aoeATK;
	private float speed;
	private bool willBeCritical;
    private bool willMiss;

    private float angleMov;

    private bool isAggresorMainPlayer;
    private PlayerScript.AggroChannel aggroChannel;
    private Vector3 initialPos;

    private GameObject forwardVectorGO;

    void Start ()
    {
		
    }

    void Update()
    {
        Vector2 virtPos = GameUtils.GetVirtualPos( gameObject );
        // Tile coordinates come from truncating the virtual position, so an arrow over a blocked
        // tile is destroyed, with a punch effect, on that same frame.
        bool isWalkable = TileManagerScript.IsWalkableIgnoringPlayerOccupation( (int)virtPos.x, (int)virtPos.y );
        if ( !isWalkable )
        {
            GameManagerScript._inst.SpawnEffectsPunchHit( transform.position.x, transform.position.y );
            Kill();
        }
    }

	void FixedUpdate()
	{
        Vector2 ourPos = (Vector2)transform.position;

        Vector2 forwardPos = (Vector2)forwardVectorGO.transform.position;

        // The ForwardVector child rotates with the object, so forwardPos minus ourPos points along
        // the aim set in Init. Normalizing makes the force independent of how far the child sits
        // from the centre. The force is added on every physics step rather than setting a
        // velocity.
        Vector2 movement = forwardPos - ourPos;

		movement.Normalize ();

        rb.AddForce(movement * speed);
	}

	public void Init(PlayerScript caster, Vector2 target, float speed, int aoeATK, bool willBeCritical, bool willMiss, PlayerScript.AggroChannel aggroChannel)
	{
        this.caster = caster;
        
        // Component lookups run only on the first Init of a pooled instance; later reuses keep the
        // cached references.
        if (rb == null)
        {
            rb = gameObject.GetComponent<Rigidbody2D>();
            circleCollider2D = transform.Find("AOE").GetComponent<CircleCollider2D>();
            forwardVectorGO = transform.Find( "ForwardVector" ).gameObject;
        }

        this.target = target;
        this.speed = speed;
        this.aoeATK = aoeATK;
        this.willBeCritical = willBeCritical;
        this.isAggresorMainPlayer = caster.isMainPlayer;
        this.initialPos = caster.transform.position;
        this.willMiss = willMiss;
        this.aggroChannel = aggroChannel;

        // rotate to get forward vector
        angleMov = VectorHelper.GetAngle((Vector2)transform.position, target);
        // The angle is measured from the arrow's current position, so the spawner has to place the
        // arrow before calling Init.
        transform.localEulerAngles = new Vector3(0, 0, angleMov);

        // Calling FixedUpdate here applies the first push at once instead of waiting for the next
        // physics step.
        FixedUpdate();
    }

	public void Kill()
	{
        SoundPlayerScript.Spawn_SoundPlayer_AsSFX( soundHit, transform.position, ( isAggresorMainPlayer ? 1.6f : .9f ) );
        GamePoolableManager.Recycle(gameObject);
    }

	void OnTriggerEnter2D(Collider2D other)
	{
        PlayerScript ps = other.gameObject.GetComponent<PlayerScript>();
        // Only main or enemy players react; any other collider makes this return and the arrow
        // keeps flying.
        if (ps == null || (!ps.isMainPlayer && !ps.isEnemyPlayer))
        {
		    return;
        }
        
        if (caster != null && ps == caster)
        {
            return;
        }

	    // The miss result is fixed at Init, so a missed arrow still stops at the first valid
	    // player and shows a toast instead of dealing damage.
	    if (willMiss)
	    {
	        GameManagerScript._inst.SpawnMiniGameToast(gameObject, LanguageHelper.GetText(LanguageTag.Miss), Color.red);
	    }
	    else
	    {
	        ps.Hit(aoeATK, GAttackType.AoE_Weapon, isAggresorMainPlayer, aggroChannel, initialPos, willBeCritical, WeaponAttackMode.None, false, CrippleType.None, Color.red, Color.white, true);
	    }

	    Kill ();
	}
}

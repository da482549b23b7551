/*
 * Deals repeated area damage to players standing inside a 2D trigger for a set time. Init arms the
 * effect: it resets the duration and interval timers, stores the damage and critical flag, clears
 * the tracked players, turns on the collider, holder and particles, and starts the flame sound.
 * The trigger callbacks keep listPlayersCollided in step with who is inside, and Update hits that
 * list each time the interval timer fires until the duration timer ends the effect.
 */
using System.Collections.Generic;
using UnityEngine;

public class FlameThrowerScript : MonoBehaviour
{
    public PlayerScript owner;

    public GameObject goScriptHolder;

    private Timer timerFinish = new Timer();
    private Timer timerIntervalAttack = new Timer();

    /// <summary>
    /// Players currently inside the trigger, not counting the owner; each appears at most once, so
    /// one interval tick hits a player only once.
    /// </summary>
    private List<PlayerScript> listPlayersCollided = new List<PlayerScript>();

    private int totalATK;
    private bool isCriticalHitForTheTimeBeing;

    private BoxCollider2D mCollider;

    public AudioClip soundFlame;
    private SoundPlayerScript currentSound;

    public GameObject goPs;

    public GameObject goCollision;

    public bool isCritical;

    private void Start()
    {
    }


    void Update()
    {
        // Nothing runs while the parent is inactive, so neither timer advances then.
        if (!transform.parent.gameObject.activeSelf) return;

        if (!mCollider.enabled)
        {
            mCollider.enabled = true;
        }

        // When the duration timer reports true, the collider, holder and particles are switched
        // off; the trigger callbacks then ignore contacts because goScriptHolder is inactive.
        if (timerFinish.Update())
        {
            mCollider.enabled = false;
            goScriptHolder.SetActive(false);


            goPs.SetActive(false);
        }
        else
        {
            if (timerIntervalAttack.Update())
            {
                lock (listPlayersCollided)
                {
                    // Every active player in the list takes totalATK as AoE weapon damage from
                    // this position, credited to the owner's aggroChannel; inactive players stay
                    // listed but are skipped.
                    for (int i = listPlayersCollided.Count - 1; i >= 0; --i)
                    {
                        PlayerScript p = listPlayersCollided[i];
                        if (!p.gameObject.activeSelf) continue;

                        p.GetComponent<PlayerScript>().Hit(totalATK, GAttackType.AoE_Weapon
                            , true, owner.aggroChannel
                            , transform.position, isCriticalHitForTheTimeBeing
                            , WeaponAttackMode.None, false, CrippleType.None
                            , Color.red, Color.white, true);

                        // The previous flame sound is killed before a new one spawns, so at most
                        // one flame sound from this object plays; with three players hit in one
                        // tick, only the third spawn is left playing.
                        if (currentSound != null)
                        {
                            if (currentSound.gameObject.activeSelf)
                            {
                                currentSound.Kill();
                                currentSound = null;
                            }
                        }
                        currentSound = SoundPlayerScript.Spawn_SoundPlayer_AsSFX(soundFlame, transform.position, 1f);
                    }
                }
            }
        }
    }


    public void Init(float secsDuration, int totalATK
        , float intervalAttackDuringDuration, bool isCriticalHitForTheTimeBeing)
    {
        // mCollider is fetched only here, so Init must run before the first Update.
        if (mCollider == null)
        {
            mCollider = GetComponent<BoxCollider2D>();
        }
        mCollider.enabled = false;


        goPs.SetActive(false);

        timerFinish.Reset(secsDuration);
        //粒子系统在ActiveSelf=false的时候是不可以正常运作的, 会影响子物体以下的继续输出时间
        goPs.SetActive(true);

        timerIntervalAttack.ResetStartWithTick(intervalAttackDuringDuration);

        this.totalATK = totalATK;
        this.isCriticalHitForTheTimeBeing = isCriticalHitForTheTimeBeing;

        mCollider.enabled = true;

        goScriptHolder.SetActive(true);

        goCollision.SetActive(true);


        // Clearing drops players left over from an earlier use, so they are not hit until they
        // enter the trigger again.
        listPlayersCollided.Clear();

        if (currentSound != null)
        {
            if (currentSound.gameObject.activeSelf)
            {
                currentSound.Kill();
                currentSound = null;
            }
        }
        currentSound = SoundPlayerScript.Spawn_SoundPlayer_AsSFX(soundFlame, transform.position, 1f);
    }


    /// <summary>
    /// Stops the flame sound when this object is disabled, so it does not outlast the effect.
    /// </summary>
    private void OnDisable()
    {
        if (currentSound != null)
        {
            if (currentSound.gameObject.activeSelf)
            {
                currentSound.Kill();
                currentSound = null;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!this.goScriptHolder.activeSelf) return;

        PlayerScript p = other.GetComponent<PlayerScript>();

        if (p == owner) return;

        if (p != null)
        {
            // Only the main player or enemy players are tracked; the owner was excluded just
            // above.
            if (p.isMainPlayer
                || p.isEnemyPlayer
                )
            {
                if (!listPlayersCollided.Contains(p))
                {
                    listPlayersCollided.Add(p);
                }
            }
        }
    }


    private void OnTriggerExit2D(Collider2D other)
    {
        if (!this.goScriptHolder.activeSelf) return;

        PlayerScript p = other.GetComponent<PlayerScript>();

        if (p == owner) return;

        if (p != null)
        {
            // Removal uses the same filter as entry, so a player who leaves is no longer hit on
            // later ticks.
            if (p.isEnemyPlayer
                || p.isMainPlayer
                )
            {
                if (listPlayersCollided.Contains(p))
                {
                    listPlayersCollided.Remove(p);
                }
            }
        }
    }
}

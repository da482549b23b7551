/*
 * An EnemyScript variant whose combat hooks only forward to callbacks set through
 * SetPlayerInteractableScript. A hit, a touch and a dropped item each invoke their own delegate,
 * and Kill does nothing. Callbacks that were never set are skipped, so an unconfigured instance
 * ignores all three events.
 */
using UnityEngine;

public class PlayerInteractableScript : EnemyScript {

    public delegate void OnInteractionHit();
    public delegate void OnInteractionTouch();
    public delegate void OnInteractionDropItem(GItemInfo item);

    OnInteractionHit onInteractionHit;
    OnInteractionTouch onInteractionTouch;
    OnInteractionDropItem onInteractionDropItem;

    public void SetPlayerInteractableScript(OnInteractionHit onInteractionHit, OnInteractionTouch onInteractionTouch, OnInteractionDropItem onDropItem)
    {
        this.onInteractionHit = onInteractionHit;
        this.onInteractionTouch = onInteractionTouch;
        this.onInteractionDropItem = onDropItem;
    }

    /// <summary>
    /// Empty override, so a kill request produces no kill handling from this class.
    /// </summary>
    public override void Kill(bool wasCriticalHit)
    {
    }

    public override void OnTouch()
    {
        if (onInteractionTouch != null)
            onInteractionTouch.Invoke();
    }

    public void OnDropItem(GItemInfo item)
    {
        if (onInteractionDropItem != null)
            onInteractionDropItem(item);
    }

    /// <summary>
    /// All damage, critical and cripple parameters are ignored; a hit only triggers the callback
    /// and subtracts no HP here.
    /// </summary>
    public override void Hit(
        int damage,
        GAttackType gEvadeType,
        bool isAggresorMainPlayer,
        PlayerScript.AggroChannel aggressorAggroChannel,
        Vector3 aggresorInitialPositionFromCast,
        bool isCriticalHit,
        WeaponAttackMode wepAtkModeTriggered,
        bool isCrippleHit,
        CrippleType crippleType,
        Color colorForHit,
        Color colorForHitOutline,
        bool triggersBloodVFXOnHit
        )
    {
        if (onInteractionHit != null)
            onInteractionHit.Invoke();
    }
}

using UnityEngine;

/// <summary>
/// Shows the talk icon and its touch collider only while the owner can start a dialogue.
/// </summary>
public class ScriptEnemyBtnStartDialogue : MonoBehaviour 
{
    public EnemyScript owner;
    public CircleCollider2D colliderTouch;
    public SpriteRenderer srShow;

	// Use this for initialization
	void Start () 
    {
        srShow.enabled = false;
        colliderTouch.enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (owner == null)
        {
            return;
        }

        // Any one condition hides the button: the owner has a target, a dialogue is open, talking
        // is off, no dialogue name, or the owner is not inited.
        bool considderDestroyed = false;
        considderDestroyed |= owner.HasTargetSet;
        considderDestroyed |= (ScriptDialogue._inst.status != ScriptDialogue.DialogueStatus.Idle);
        considderDestroyed |= (owner.dialogueOnTouchEnabled == false);
        considderDestroyed |= (owner.dialogueName == null);
        considderDestroyed |= (owner.IsInited == false);
        // Both are only toggled when the shown state differs, so each frame does no work when
        // nothing changed.
        if (considderDestroyed == true && srShow.enabled == true)
        {
            srShow.enabled = false;
            colliderTouch.enabled = false;
        }
        else if (considderDestroyed == false && srShow.enabled == false)
        {
            srShow.enabled = true;
            colliderTouch.enabled = true;
        }
	}
}

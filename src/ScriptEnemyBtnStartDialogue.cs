/*
 * Shows a touchable talk button over an enemy only while the enemy has no target, no conversation
 * is running, and the enemy is initialised with touch dialogue enabled and a dialogue name.
 * Otherwise it hides the sprite and collider together.
 */
using UnityEngine;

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

        bool shouldHide = false;
        shouldHide |= owner.HasTargetSet;
        shouldHide |= (ScriptDialogue._inst.status != ScriptDialogue.DialogueStatus.Idle);
        shouldHide |= (owner.dialogueOnTouchEnabled == false);
        shouldHide |= (owner.dialogueName == null);
        shouldHide |= (owner.IsInited == false);
        // Renderer and collider are toggled only when visibility changes, using srShow.enabled as
        // the current state.
        if (shouldHide == true && srShow.enabled == true)
        {
            srShow.enabled = false;
            colliderTouch.enabled = false;
        }
        else if (shouldHide == false && srShow.enabled == false)
        {
            srShow.enabled = true;
            colliderTouch.enabled = true;
        }
	}
}

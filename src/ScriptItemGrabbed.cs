using UnityEngine;

/// <summary>
/// Tracks what a dragged item is hovering over and shares the result through static flags that
/// other code reads. Triggers only count while the initial grab handle is up and a touch grab is
/// active. Each enter is classified in order: quick-slot tag, main player, enemy player,
/// interactable. Exits, disabling the component and an interactable that becomes inactive all clear
/// the matching state.
/// </summary>
public class ScriptItemGrabbed : MonoBehaviour
{
    public static bool isTouchingMainPlayer;
    public static bool isTouchingAnEnemyPlayer;
    public static bool isTouchingAnInteractable;
    public static GameObject goInteractableTouch;

    public SpriteRenderer srSprite;
    public SpriteRenderer srSlotBg;
    public static ScriptItemGrabbed _inst = null;

    // Use this for initialization
    void Start ()
    {
        _inst = this;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (isTouchingAnInteractable)
        {
            // An interactable that becomes inactive while touched is forgotten here, so the flag
            // does not stay set for a hidden object.
            if (!goInteractableTouch.activeSelf)
            {
                isTouchingAnInteractable = false;
                goInteractableTouch = null;
            }
        }
    }

    public void ClearAll()
    {
        // Clears the touch mark on every quick slot as well as the static flags, so nothing stays
        // marked after the item is disabled.
        for (int i = 0; i < ScriptGameplayQuickSlot.QuantityOfQuickSlots; ++i)
        {
            ScriptGameplayQuickSlot.Get(i).isBeingTouchedByGrababble = false;
        }
        isTouchingMainPlayer = false;
        isTouchingAnEnemyPlayer = false;
        isTouchingAnInteractable = false;
        goInteractableTouch = null;
    }

    void OnDisable()
    {
        ClearAll();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (Script_GUI_Gameplay_AgarraderaInicial.isUp == false || TouchManagerScript.IsGrabingObject == false)
            return;
        PlayerScript playerRef = other.GetComponent<PlayerScript>();
        if (other.gameObject.CompareTag("GUI_Gameplay_Quickslot"))
        {
            // The quick-slot tag is on a child collider, and the slot component is read from its
            // parent.
            var quickSlot = other.transform.parent.gameObject.GetComponent <ScriptGameplayQuickSlot>();
            quickSlot.isBeingTouchedByGrababble = true;
        }
        else if (playerRef != null && playerRef.isMainPlayer == true)
        {
            isTouchingMainPlayer = true;
        }
        else if (playerRef != null && playerRef.isEnemyPlayer == true)
        {
            isTouchingAnEnemyPlayer = true;
        }
        else if (other.gameObject.GetComponent<PlayerInteractableScript>() != null)
        {
            isTouchingAnInteractable = true;
            goInteractableTouch = other.gameObject;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // The interactable and player flags are cleared on exit even when no grab is active. Only
        // the quick-slot mark depends on the grab state.
        if (isTouchingAnInteractable && goInteractableTouch == other.gameObject)
        {
            isTouchingAnInteractable = false;
            goInteractableTouch = null;
        }

        PlayerScript playerRef = other.GetComponent<PlayerScript>();
        if (playerRef != null && playerRef.isMainPlayer == true)
        {
            isTouchingMainPlayer = false;
        }
        else if (playerRef != null && playerRef.isEnemyPlayer == true)
        {
            isTouchingAnEnemyPlayer = false;
        }
        if (!other.CompareTag("GUI_Gameplay_Quickslot"))
            return;
        if (Script_GUI_Gameplay_AgarraderaInicial.isUp == false || TouchManagerScript.IsGrabingObject == false)
            return;
        if (other.CompareTag("GUI_Gameplay_Quickslot"))
        {
            var quickSlot = other.transform.parent.GetComponent<ScriptGameplayQuickSlot>();
            quickSlot.isBeingTouchedByGrababble = false;
        }
    }
}

/*
 * Drives a pull-down handle on the gameplay screen that opens and closes an item wheel and turns
 * it to browse the player's items. Update runs a three-state machine: in Waiting the handle's
 * grandparent transform follows a drag and then glides to the open or closed stop, in
 * MovingBolitas the item ring spins a quarter turn and the icons are redrawn, and in
 * ForceClosingBola the handle slides shut. StartDrag and StartRotateBola start those phases. The
 * static itemCursor and isUp are shared with the static label helpers, which read the player's
 * item list at index itemCursor + 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Script_GUI_Gameplay_AgarraderaInicial : MonoBehaviour
{
    #region singelton

    public static Script_GUI_Gameplay_AgarraderaInicial _inst = null;

    /// <summary>
    /// Each construction assigns _inst, so the static members below act on the most recently
    /// constructed instance.
    /// </summary>
    public Script_GUI_Gameplay_AgarraderaInicial()
    {
        _inst = this;
    }

    #endregion

    /// <summary>
    /// Update handles one branch per state; StartDrag only acts in Waiting, MovingBolitas returns
    /// to Waiting after the quarter turn, and ForceClosingBola returns to Waiting once the handle
    /// reaches the start stop.
    /// </summary>
    public enum AgarraderaState
    {
        Waiting,
        MovingBolitas,
        ForceClosingBola,
    }

    public Text textCurrentSlotText;
    public Text textCurrentSlotRarity;
    public Text textCurrentSlotOnlyWorldMapLabel;

    public GameObject bolitaPreRueda_Above;
    public GameObject bolitaPreRueda_Below;
    public AudioSource audioSource;
    public AudioClip soundBolaOpen;
    public AudioClip soundBolaClose;
    public AudioClip soundSlide;
    public GameObject goArrowDown;
    public GameObject goRueda_Above_HiddenA;
    public GameObject goRueda_Above_HiddenB;
    public GameObject goRueda_Below_HiddenA;
    public GameObject goRueda_Below_HiddenB;

    public bool isThisAgarraderaBeingDragged;

    public GameObject rootItemsRotate;
    public GameObject itemUp_GOHolder;
    public SpriteRenderer itemUp_Sprite;
    public SpriteRenderer itemUp_Sprite_Bg;

    public GameObject itemLeft_GOHolder;
    public SpriteRenderer itemLeft_Sprite;
    public SpriteRenderer itemLeft_Sprite_Bg;

    public GameObject itemRight_GOHolder;
    public SpriteRenderer itemRight_Sprite;
    public SpriteRenderer itemRight_Sprite_Bg;

    public GameObject itemDown_GOHolder;
    public SpriteRenderer itemDown_Sprite;

    public int qtySlots = 3;

    public GameObject transformParentStart;
    public GameObject transformParentEnd;

    /// <summary>
    /// Offset added to the touch y while dragging; it grows by 0.001 per frame until the handle
    /// reaches the quick-start bar, and is reset to 0 when the handle settles at either stop.
    /// </summary>
    float extraY;

    public GameObject transformBarritaQuickStart;
    bool reachedQuickStart;
    bool reachedEnd;

    public bool btnUp_Touched;
    public bool btnRight_Touched;
    public bool btnLeftT_Touched;

    public static int itemCursor;//0 is the first, + 1 is for - 1 being left empty, then can be bigger the more items you get, it has to go from the last to the first
    public static bool isUp;//if its up(open) or down (closed)

    public AgarraderaState state;

    CircleCollider2D bolitaAggarraderaCollider;
    /// <summary>
    /// Radius captured in Start; Update swaps the collider between this value and 1.5 times it.
    /// </summary>
    float initialRadiusBolitaAgarradera;
    int lastItemCursor;

    /// <summary>
    /// Key of the item shown in the centre slot; the +1 maps the cursor range -1..Count-2 onto list
    /// indices 0..Count-1.
    /// </summary>
    public static string CurrentItemInCursor
    {
        get
        {
            return GameManagerScript._inst._MainPlayer.dicOfItems.GetKeyByIndex(itemCursor + 1);
        }
    }

    private void Start()
    {
        bolitaAggarraderaCollider = GetComponent<CircleCollider2D>();
        initialRadiusBolitaAgarradera = bolitaAggarraderaCollider.radius;
    }

    public void Init()
    {
        textCurrentSlotText.text = string.Empty;
        textCurrentSlotRarity.text = string.Empty;
        textCurrentSlotOnlyWorldMapLabel.text = string.Empty;

        // With the cursor at -1, the first item of the list sits in the centre slot.
        itemCursor = -1;
        lastItemCursor = - 1;
    }

    public void SetAsClosingBola()
    {
        // Input is turned back on at once; Update then slides the handle down to the start stop
        // and resets the drag fields there.
        TouchManagerScript.enablePlayerInput = true;
        state = AgarraderaState.ForceClosingBola;
    }

    void Update()
    {

        if(state == AgarraderaState.Waiting)
        {
            #region bolita collider shrink or grow

            // When closed (isUp false) the touch area is 1.5 times the original radius, and when
            // open it is the original; the != checks write the radius only when it has to change.
            float bigerColliderRad = initialRadiusBolitaAgarradera * 1.5f;
            if (isUp == false && bolitaAggarraderaCollider.radius != bigerColliderRad)
            {
                bolitaAggarraderaCollider.radius = bigerColliderRad;
            }
            else if (isUp == true && bolitaAggarraderaCollider.radius != initialRadiusBolitaAgarradera)
            {
                bolitaAggarraderaCollider.radius = initialRadiusBolitaAgarradera;
            }

            #endregion

            if (isThisAgarraderaBeingDragged)
            {
                // While the handle is held, general player input stays off and the slot labels are
                // hidden; input is turned back on when the handle settles closed.
                TouchManagerScript.enablePlayerInput = false;
                HideCurrentSlotText();

                if (!TouchManagerScript.IsDragging && !TouchManagerScript.IsTouching)
                {
                    // Once released, the handle glides 0.02 per frame, scaled by TimeHelper,
                    // toward whichever stop is nearer in y. Example: start at y 0, end at y 4 and
                    // release at 1.5 give distToStart 1.5 and distToEnd 2.5, so it slides down to
                    // the start.
                    float distToStart = Mathf.Abs(transform.parent.parent.position.y - transformParentStart.transform.position.y);
                    float distToEnd = Mathf.Abs(transform.parent.parent.position.y - transformParentEnd.transform.position.y);

                    if (distToStart < distToEnd)
                    {
                        if (transform.parent.parent.position.y > transformParentStart.transform.position.y)
                        {
                            transform.parent.parent.position = new Vector3(transform.parent.parent.position.x, transform.parent.parent.position.y - TimeHelper.ConvertToTimedValue(0.02f), transform.parent.parent.position.z);
                        }
                        else
                        {
                            TouchManagerScript.enablePlayerInput = true;
                            isThisAgarraderaBeingDragged = false;
                            reachedQuickStart = false;
                            extraY = 0;
                            // Snapping to the exact start position removes any overshoot left by
                            // the last step.
                            transform.parent.parent.position = transformParentStart.transform.position;
                            goArrowDown.SetActive(false);
                            reachedEnd = false;
                            isUp = false;
                        }
                    }
                    else
                    {
                        if (transform.parent.parent.position.y < transformParentEnd.transform.position.y)
                        {
                            transform.parent.parent.position = new Vector3(transform.parent.parent.position.x, transform.parent.parent.position.y + TimeHelper.ConvertToTimedValue(0.02f), transform.parent.parent.position.z);
                        }
                        else
                        {
                            isThisAgarraderaBeingDragged = false;
                            reachedQuickStart = false;
                            extraY = 0;
                            transform.parent.parent.position = transformParentEnd.transform.position;
                            // At the end stop the wheel counts as open: the arrow is shown and
                            // isUp becomes true, which shrinks the collider back on the next
                            // frame.
                            goArrowDown.SetActive(true);
                            reachedEnd = true;
                            isUp = true;
                        }
                    }
                }
                else
                {
                    // While held, only y follows the touch plus extraY, capped at the end stop's
                    // y; x and z come from the start anchor, so the handle moves along a vertical
                    // line.
                    Vector2 touchPos = TouchManagerScript.CurrentTouchWorldPos;
                    transform.parent.parent.position = new Vector3(transformParentStart.transform.position.x, touchPos.y + extraY > transformParentEnd.transform.position.y ? transformParentEnd.transform.position.y
                        : touchPos.y + extraY, transformParentStart.transform.position.z);

                    // extraY creeps up by 0.001 each frame while the handle y plus the offset is
                    // below the quick-start bar, and it stops growing for the rest of the drag
                    // once that sum reaches the bar.
                    if (transform.parent.parent.position.y + extraY < transformBarritaQuickStart.transform.position.y && reachedQuickStart == false)
                    {
                        extraY += 0.001f;
                        if (transform.parent.parent.position.y + extraY >= transformBarritaQuickStart.transform.position.y)
                        {
                            reachedQuickStart = true;
                        }
                    }
                }
            }
        }

        if (state == AgarraderaState.MovingBolitas)
        {
            // Each time timerBolitasSpriteChange fires, the A and B hidden wheel objects swap,
            // alternating two frames while the ring turns.
            if (timerBolitasSpriteChange.Update())
            {
                if (goRueda_Above_HiddenA.activeSelf == true)
                {
                    goRueda_Above_HiddenA.SetActive(false);
                    goRueda_Above_HiddenB.SetActive(true);
                    goRueda_Below_HiddenA.SetActive(false);
                    goRueda_Below_HiddenB.SetActive(true);
                }
                else
                {
                    goRueda_Above_HiddenA.SetActive(true);
                    goRueda_Above_HiddenB.SetActive(false);
                    goRueda_Below_HiddenA.SetActive(true);
                    goRueda_Below_HiddenB.SetActive(false);
                }
            }

            // Unity reports localEulerAngles.z in 0..360, so a start of 0.1, or -0.1 read back as
            // 359.9, keeps this test true while the ring turns forward up to 90 or backward down
            // to 270: a quarter turn either way. At 6 per timed step that takes about 15 steps.
            if (rootItemsRotate.transform.localEulerAngles.z < 90 || rootItemsRotate.transform.localEulerAngles.z > 270)
            {

                float newAngleZ = rootItemsRotate.transform.localEulerAngles.z + (TimeHelper.ConvertToTimedValue(rotateBallSpeed) * (moveBolitasGoForward ? 1 : -1));

                rootItemsRotate.transform.localEulerAngles = new Vector3(0, 0, newAngleZ);
            }
            else
            {
                // The ring snaps back to 0 and the icons are redrawn for the new cursor, so the
                // turn is only visual and the slots end up where they started.
                rootItemsRotate.transform.localEulerAngles = new Vector3(0, 0, 0);

                state = AgarraderaState.Waiting;

                RefreshItemsSprites();
            }
        }

        if (state == AgarraderaState.ForceClosingBola)
        {
            HideCurrentSlotText();

            if (transform.parent.parent.position.y > transformParentStart.transform.position.y)
            {
                transform.parent.parent.position = new Vector3(transform.parent.parent.position.x, transform.parent.parent.position.y - TimeHelper.ConvertToTimedValue(0.02f), transform.parent.parent.position.z);
            }
            else
            {
                TouchManagerScript.enablePlayerInput = true;
                isThisAgarraderaBeingDragged = false;
                reachedQuickStart = false;
                extraY = 0;
                transform.parent.parent.position = transformParentStart.transform.position;
                goArrowDown.SetActive(false);
                reachedEnd = false;
                isUp = false;
                state = AgarraderaState.Waiting;
            }
        }
    }

    /// <summary>
    /// Degrees per timed step applied to the ring in MovingBolitas.
    /// </summary>
    float rotateBallSpeed = 6;
    bool moveBolitasGoForward = true;
    Timer timerBolitasSpriteChange = new Timer();

    /// <summary>
    /// Moves the cursor one item and starts the quarter-turn animation. The cursor is kept in
    /// -1..Count-2 so that the centre index itemCursor + 1 stays inside the list; a step past
    /// either end is undone and no animation starts. Example: with 4 items maxIndex is 2, and
    /// stepping forward from 2 gives 3, which is put back to 2 before returning.
    /// </summary>
    public void StartRotateBola(bool goForward)
    {
        lastItemCursor = itemCursor;

        if (goForward)
        {
            itemCursor++;
        }
        else
        {
            itemCursor--;
        }

        // The item below stays visible only when the new cursor lies strictly between -1 and
        // maxIndex; at either edge it is hidden, and it also stays hidden when the step is undone.
        itemDown_GOHolder.SetActive(true);

        int minIndex = -1;

        int maxIndex = (GameManagerScript._inst._MainPlayer.dicOfItems.Count - 2);

        if(itemCursor - 1 < minIndex)
        {
            itemDown_GOHolder.SetActive(false);
        }

        if (itemCursor + 1 > maxIndex)
        {
            itemDown_GOHolder.SetActive(false);
        }

        if (itemCursor < minIndex)
        {
            itemCursor = minIndex;
            return;
        }
        else if (itemCursor > maxIndex)
        {
            itemCursor--;
            return;
        }

        state = AgarraderaState.MovingBolitas;

        // Read by Update to choose the sign of each rotation step.
        moveBolitasGoForward = goForward;

        rootItemsRotate.transform.localEulerAngles = new Vector3(0, 0, goForward ? .1f : -.1f);

        audioSource.PlayOneShot(soundSlide, .6f);

        timerBolitasSpriteChange.Reset(.05f);
    }

    /// <summary>
    /// Sorts the player's items and fills the left, centre and right slots with entries from
    /// itemCursor on, choosing each background by whether the item is equipped. With cursor 0 and
    /// keys A, B, C, A goes left, B to the centre and C right. With cursor -1, startHalf shifts
    /// everything one slot to the right, so A is centred and the left slot stays empty. Ends by
    /// refreshing the centre labels.
    /// </summary>
    public void RefreshItemsSprites()
    {
        GameManagerScript._inst._MainPlayer.SortListItems();

        int startIndex = itemCursor;

        Utilities.FastList<int,string> items = GameManagerScript._inst._MainPlayer.dicOfItems;
        int itemCount = items.Count;

        itemLeft_Sprite.gameObject.SetActive(false);
        itemUp_Sprite.gameObject.SetActive(false);
        itemRight_Sprite.gameObject.SetActive(false);

        // With no items the backgrounds are hidden as well, and the centre labels are left as they
        // are.
        if(itemCount == 0)
        {
            itemLeft_Sprite_Bg.gameObject.SetActive(false);
            itemRight_Sprite_Bg.gameObject.SetActive(false);
            itemUp_Sprite_Bg.gameObject.SetActive(false);
            return;
        }

        int slotOffset = 0;
        int startHalf = 0;
        if (startIndex == -1)
        {
            startHalf = 1;
        }

        bool foundL = false;
        bool foundU = false;
        bool foundR = false;

        for (int i = startIndex; i < itemCount; i++)
        {
            string itemKey = items.GetKeyByIndex(i);
            // An empty key (index -1) is skipped without advancing slotOffset; a "None" key takes its
            // slot and leaves it empty, so the centre slot shows the key at itemCursor + 1.
            if (itemKey == null || itemKey.Contains("None"))
            {
                if (itemKey != null)
                {
                    slotOffset++;
                }
                continue;
            }

            SpriteRenderer sr = null;
            SpriteRenderer srb = null;

            // slotOffset + startHalf chooses left, centre, right; once three slots are filled later
            // entries hit default and are skipped.
            switch (slotOffset + startHalf)
            {
                case 0:
                    sr = itemLeft_Sprite; srb = itemLeft_Sprite_Bg;
                    foundL = true;
                    break;
                case 1:
                    sr = itemUp_Sprite; srb = itemUp_Sprite_Bg;
                    foundU = true;
                    break;
                case 2:
                    sr = itemRight_Sprite; srb = itemRight_Sprite_Bg;
                    foundR = true;
                    break;
                default:
                    continue;
            }

            GItemInfo gInfo = GClassLibrary.GetItemInfo(itemKey);

            srb.gameObject.SetActive(true);

            // Equipped items get the equipped slot frame and other items the plain slot frame,
            // both taken from texture tex_items_1.
            if (GPlayerEquipmentFunctions.IsItemEquipped(GameManagerScript._inst._MainPlayer, gInfo.name))
            {
                srb.sprite = TextureHelper.GetSprite("tex_items_1", "spr_items_slot_equipped");
            }
            else
            {
                srb.sprite = TextureHelper.GetSprite("tex_items_1", "spr_items_empty_slot");
            }

            sr.gameObject.SetActive(true);

            gInfo.SetSpriteIcon(sr);

            slotOffset++;
        }

        // Slots that no entry reached are hidden; filled slots have both icon and background
        // switched on.
        if(foundL == false)
        {
            itemLeft_Sprite_Bg.gameObject.SetActive(false);
            itemLeft_Sprite.gameObject.SetActive(false);
        }
        else
        {
            itemLeft_Sprite_Bg.gameObject.SetActive(true);
            itemLeft_Sprite.gameObject.SetActive(true);
        }


        if (foundU == false)
        {
            itemUp_Sprite_Bg.gameObject.SetActive(false);
            itemUp_Sprite.gameObject.SetActive(false);
        }
        else
        {
            itemUp_Sprite_Bg.gameObject.SetActive(true);
            itemUp_Sprite.gameObject.SetActive(true);
        }


        if (foundR == false)
        {
            itemRight_Sprite_Bg.gameObject.SetActive(false);
            itemRight_Sprite.gameObject.SetActive(false);
        }
        else
        {
            itemRight_Sprite_Bg.gameObject.SetActive(true);
            itemRight_Sprite.gameObject.SetActive(true);
        }

        ShowCurrentSlotText();
    }

    /// <summary>
    /// Does nothing unless Waiting. It plays the close sound when the wheel is open and the open
    /// sound when it is closed, then hands the handle to the drag branch of Update and redraws the
    /// slots.
    /// </summary>
    public void StartDrag()
    {
        if(state != AgarraderaState.Waiting)
        {
            return;
        }

        if (isUp)
        {
            audioSource.PlayOneShot(soundBolaClose, .8f);
        }
        else
        {
            audioSource.PlayOneShot(soundBolaOpen, .8f);
        }

        isThisAgarraderaBeingDragged = true;

        RefreshItemsSprites();
    }

    /// <summary>
    /// True while the count label has text; ShowCurrentSlotText sets it and HideCurrentSlotText
    /// clears it.
    /// </summary>
    public static bool IsShowingCurrentSlotText
    {
        get
        {
            return _inst.textCurrentSlotText.text != string.Empty;
        }
    }

    /// <summary>
    /// Fills the labels for the centre item: the count as "x" plus the player's quantity, a
    /// world-map marker for world-map items, and the item name in the item's colour. When QtyItems
    /// is 0 or less it leaves the labels untouched, and a null centre key clears only the count
    /// label.
    /// </summary>
    public static void ShowCurrentSlotText()
    {
        int qty = GameManagerScript._inst._MainPlayer.QtyItems;

        if(qty <= 0)
        {
            return;
        }

        string theitem = GameManagerScript._inst._MainPlayer.dicOfItems.GetKeyByIndex(itemCursor + 1);

        if (theitem == null)
        {
            _inst.textCurrentSlotText.text = string.Empty;
            return;
        }

        GItemInfo gInfoo = GClassLibrary.GetItemInfo(theitem);

        int itemQty = GameManagerScript._inst._MainPlayer.GetItemCount(theitem);

        _inst.textCurrentSlotText.text = "x" + itemQty.ToString();

        if (gInfoo.isWorldMapItem)
        {
            _inst.textCurrentSlotOnlyWorldMapLabel.text = "W.M.Only";
        }
        else
        {
            _inst.textCurrentSlotOnlyWorldMapLabel.text = string.Empty;
        }

        // A key containing " - " is shown without the text up to and including the first
        // separator. For a key "Rare - Sword", onlyRarity is "Rare - " and the label gets "Sword"
        // in gInfoo.color. A key without it leaves the rarity label as it was.
        if (theitem.Contains(" - "))
        {
            int sepIntex = theitem.IndexOf(" - ");

            string onlyRarity = theitem.Substring(0, sepIntex + " - ".Length);

            string itemNameOnly = theitem.Replace(onlyRarity, string.Empty);

            _inst.textCurrentSlotRarity.text = itemNameOnly;
            _inst.textCurrentSlotRarity.color = gInfoo.color;
        }
    }

    public static GItemInfo GetCurrentItemSlotInfo()
    {
        // Same centre key as CurrentItemInCursor, turned into its item info.
        string name = GameManagerScript._inst._MainPlayer.dicOfItems.GetKeyByIndex(itemCursor + 1);
        return GClassLibrary.GetItemInfo(name);
    }

    public static void HideCurrentSlotText()
    {
        // Clearing the count label also makes IsShowingCurrentSlotText false.
        _inst.textCurrentSlotText.text = string.Empty;
        _inst.textCurrentSlotRarity.text = string.Empty;
        _inst.textCurrentSlotOnlyWorldMapLabel.text = string.Empty;
    }
}

/*
 * Shows one cell of an inventory grid, taken from an object pool and placed by grid position under
 * its ScriptWorldMapInventoryRoot. A cell displays an item's icon, quantity and equipped state, or
 * is left blank. A single static invSlotSelected is shared by every root. Clicking a slot clears
 * the selection in both the player and entity roots, then selects the new slot, and Select fills
 * the root's info panel in shop or plain form. The root finds slots through DicKey, which
 * GetKeyByPos reproduces from bare coordinates.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptWorldMapInventorySlot : MonoBehaviour
{
    public GameObject goSpriteSelectedBorder;

    public GItemInfo itemInfo;
    public int posX;
    public int posY;

    public SpriteRenderer srSlotBg;
    public Sprite spriteEmpty;
    public Sprite spriteNonEmpty;
    public Sprite spriteEquipped;
    public ScriptWorldMapInventoryRoot invRootParent;
    public SpriteRenderer srItem;
    public Text txtQty;


    /// <summary>
    /// Static, so names are unique across all slots spawned since load, not per root.
    /// </summary>
    static int slotNameCounter = 0;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }



    public static ScriptWorldMapInventorySlot Spawn()
    {
        return GamePoolableManager.Spawn<ScriptWorldMapInventorySlot>(GamePoolableObjects.WorldMapInvSlot);
    }

    public void Init(ScriptWorldMapInventoryRoot invRootParent, int posX, int posY, string itemName)
    {
        gameObject.name = (slotNameCounter++).ToString();
        this.invRootParent = invRootParent;
        transform.parent = invRootParent.transToSpawnInvSlotsAt;
        float distBetweenSlots = 1.91f;
        // Cells are 1.91 units apart, x going right and y going down: (2,1) sits at (3.82, -1.91,
        // 0).
        transform.localPosition = new Vector3(posX * distBetweenSlots, posY * -distBetweenSlots, 0);
        transform.localScale = new Vector3(1, 1, 1);
        transform.localEulerAngles = new Vector3(0, 0, 0);
        this.posX = posX;
        this.posY = posY;


        // Dictionary.Add throws if this position is already registered in the root, so each
        // position can be added once until the root's dictionary is cleared.
        invRootParent.dicInventorySlots.Add(DicKey, this);

        goSpriteSelectedBorder.SetActive(false);
        // An empty name marks a blank cell; it gets a fresh GItemInfo, whose name OnMouseDown
        // checks before reacting.
        if (itemName == string.Empty)
        {
            srSlotBg.sprite = spriteEmpty;
            srItem.gameObject.SetActive(false);
            txtQty.text = string.Empty;
            itemInfo = new GItemInfo();
        }
        else
        {
            itemInfo = GClassLibrary.GetItemInfo(itemName);
            // Counts as equipped if any equipped entry holds this name, whatever its wear slot.
            bool isItemEquipped = IsItemEquipped(itemName);
            if (isItemEquipped)
            {
                srSlotBg.sprite = spriteEquipped;
            }
            else
            {
                srSlotBg.sprite = spriteNonEmpty;
            }
            srItem.gameObject.SetActive(true);
            itemInfo.SetSpriteIcon(srItem);
            switch (invRootParent.type)
            {
                case ScriptWorldMapInventoryRoot.InvRootType.PlayerItems:
                    // Player quantities come from dicOfItems, with 0 for a missing name; entity
                    // quantities come from the root's own dictionary.
                    txtQty.text = string.Format("{0}", GetQtyOfItemsInInventory(itemInfo.name));
                    break;
                case ScriptWorldMapInventoryRoot.InvRootType.EntityItems:
                    int qty = invRootParent.customDicItems[itemInfo.name];
                    txtQty.text = string.Format("{0}", qty);
                    break;
            }
            // Entity cells always get the plain background, overriding the equipped look set
            // above.
            if (invRootParent.type == ScriptWorldMapInventoryRoot.InvRootType.EntityItems)
            {
                srSlotBg.sprite = spriteNonEmpty;
            }
        }
    }

    static int GetQtyOfItemsInInventory(string itemName)
    {
        if (!DataManager.playerData.dicOfItems.ContainsKey(itemName))
        {
            return 0;
        }
        return DataManager.playerData.dicOfItems[itemName];
    }

    static bool IsItemEquipped(string itemName)
    {
        bool returnVal = false;
        foreach (var item in DataManager.playerData.dicEquippedItems)
        {
            if (item.Value == itemName)
            {
                returnVal = true;
                break;
            }
        }

        return returnVal;
    }

    public long DicKey
    {
        get
        {
            // Both coordinates are shifted by 500 before conversion. GetKeyByPos must apply the
            // same shift, or lookups by position will miss the slots registered here.
            return VirtualPosFunctions.ConvertVirtualPosToUniqueID((posX + 500), (posY + 500), 1);
        }
    }
    public static long GetKeyByPos(int posX, int posY)
    {
        return VirtualPosFunctions.ConvertVirtualPosToUniqueID((posX + 500), (posY + 500), 1);
    }

    public void Recycle()
    {
        // Detached first so the pooled object no longer sits under the grid transform.
        transform.parent = null;
        GamePoolableManager.Recycle(gameObject);
    }


    /// <summary>
    /// One selection for the whole map view; calling Unselect on any slot clears it, whichever slot
    /// is selected.
    /// </summary>
    public static ScriptWorldMapInventorySlot invSlotSelected = null;
    public void Unselect()
    {
        invSlotSelected = null;
        goSpriteSelectedBorder.SetActive(false);
    }
    public void Select()
    {
        invSlotSelected = this;
        goSpriteSelectedBorder.SetActive(true);
        // In shop mode the flags enable buying for entity slots and selling for player slots, and
        // mark whether the item can be equipped.
        if (invRootParent.IsShop)
        {
            invRootParent.ShowItemContentForShop(itemInfo.name, itemInfo.description, itemInfo.basePrice, invRootParent.type == ScriptWorldMapInventoryRoot.InvRootType.EntityItems, invRootParent.type == ScriptWorldMapInventoryRoot.InvRootType.PlayerItems, itemInfo.dragSelfBehaviour == GDragSelfBehaviour.Equip);
        }
        else
        {
            // Arguments are: enableDrop (always true), can-equip, can-unequip and is-equipable.
            invRootParent.ShowItemContent(itemInfo.name,
                                          itemInfo.description,
                                          true,
                                          itemInfo.dragSelfBehaviour == GDragSelfBehaviour.Equip && !IsItemEquipped(itemInfo.name),
                                          itemInfo.dragSelfBehaviour == GDragSelfBehaviour.Equip && IsItemEquipped(itemInfo.name),
                                          itemInfo.dragSelfBehaviour == GDragSelfBehaviour.Equip
                                         );
        }
    }
    void OnMouseDown()
    {
        // Blank cells ignore clicks.
        if (itemInfo.name == null)
        {
            return;
        }
        // Every slot in whichever roots exist is unselected first, leaving only this slot
        // selected.
        if(ScriptWorldMapInventoryRoot._instEntityItems != null)
        {
            foreach (var invSlot in ScriptWorldMapInventoryRoot._instEntityItems.listInventorySlots)
            {
                invSlot.Unselect();
            }
        }
        if (ScriptWorldMapInventoryRoot._instPlayerItems != null)
        {
            foreach (var invSlot in ScriptWorldMapInventoryRoot._instPlayerItems.listInventorySlots)
            {
                invSlot.Unselect();
            }
        }
        Select();
    }
}

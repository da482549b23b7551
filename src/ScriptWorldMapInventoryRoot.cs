/*
 * Builds one page of an inventory grid, from either the player's items or this root's own item
 * dictionary. Enabling it registers the instance in the static field for its type, points the
 * item-stats viewer at its own, and builds page 1. Init recycles the current slots through
 * OnDisable, counts the items after the page to toggle the next-page button, spawns a slot per
 * item key on the page and pads with empty slots up to slotsPerPage, laid out four per row. The
 * two Show methods fill the detail panel for a selected item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class ScriptWorldMapInventoryRoot : MonoBehaviour
{
    public enum InvRootType
    {
        PlayerItems,
        EntityItems
    }

    public ScriptWorldMapViewItemStats itemStatViewerInst;
    
	// inst
	
	public ScriptWorldMapInventoryRoot.InvRootType type;
	
	public static ScriptWorldMapInventoryRoot _instPlayerItems;
	
	public static ScriptWorldMapInventoryRoot _instEntityItems;

    public bool IsShop;

    public CalcSysScript calcSysInventory;

    public Transform transToSpawnInvSlotsAt;
    public GameObject goSelectedItemContent;
    public UnityEngine.UI.Text txtItemTitle;
    public UnityEngine.UI.Text txtItemDescription;
    public UnityEngine.UI.Text txtItemCost;

    public GameObject goEquipButton;
    public GameObject goUnequipButton;
    public GameObject goUseButton;
    public GameObject goDropButton;
    public GameObject goBuyButton;
    public GameObject goSellButton;
    public GameObject goStatsButton;
    public GameObject goNextPageButton;
    
	// nav
	
	public int navCurrentPage;

    public int slotsPerPage = 8;

    public List<ScriptWorldMapInventorySlot> listInventorySlots = new List<ScriptWorldMapInventorySlot>();

    public Dictionary<long, ScriptWorldMapInventorySlot> dicInventorySlots = new Dictionary<long, ScriptWorldMapInventorySlot>();

    public Dictionary<ScriptWorldMapInvSlotButton.Type, ScriptWorldMapInvSlotButton> dicInvSlotButtons = new Dictionary<ScriptWorldMapInvSlotButton.Type, ScriptWorldMapInvSlotButton>();

    /// <summary>
    /// Item source for EntityItems roots; its keys become the slots' item keys.
    /// </summary>
    public SerializableDictionary<string, int> customDicItems = new SerializableDictionary<string, int>(); 
	
	private void Awake()
	{
    }
	
	public void OnEnable()
	{
        switch (this.type)
        {
            case InvRootType.PlayerItems:
                _instPlayerItems = this;
                break;
            case InvRootType.EntityItems:
                _instEntityItems = this;
                break;
            default:
                break;
        }
        
        ScriptWorldMapViewItemStats._instActive = this.itemStatViewerInst;
            
        this.Init(1);
	}


    private IEnumerable<string> ListOfItems(int startFrom)
    {
        switch (this.type)
        {
            case InvRootType.PlayerItems:
                return ListOfItems_Player(startFrom);
            
            case InvRootType.EntityItems:
                return ListOfItems_Entity(startFrom);
            
            default:
                return null;
        }

        

    }

    /// <summary>
    /// Skips the first startFrom keys by counting, so pages follow the dictionary's enumeration
    /// order.
    /// </summary>
    IEnumerable<string> ListOfItems_Player(int startFrom)
    {
        int index = 0;

        foreach (var dicEntry in DataManager.playerData.dicOfItems)
        {
            if (index < startFrom)
            {
                index++;
                continue;
            }

            yield return dicEntry.Key;
            index++;
        }
    }

    IEnumerable<string> ListOfItems_Entity(int startFrom)
    {
        int index = 0;

        foreach (var dicEntry in this.customDicItems)
        {
            if (index < startFrom)
            {
                index++;
                continue;
            }

            yield return dicEntry.Key;
            index++;
        }
    }

	
	public void Init(int fromPage)
	{
		// clear out
		this.OnDisable();
        
        this.navCurrentPage = fromPage;

        //initialize variables
        int i = 0;
        int j = 0;
        int k = 0;

        // Pages are 1-based; zero or a negative page becomes page 1.
        if (this.navCurrentPage < 1)
		{
			this.navCurrentPage = 1;	
		}

        // Page 2 with 8 per page counts items from index 16; finding any means a page 3 exists.
        int startOfNextPage = (this.navCurrentPage * this.slotsPerPage);

        int itemsBeyondPage = 0;
        // Only whether the count is zero matters, yet every remaining key is walked.
        foreach (string item_key in this.ListOfItems(startOfNextPage))
        {

            itemsBeyondPage += 1;

        }

        if (itemsBeyondPage == 0)
        {
            this.goNextPageButton.SetActive(false);
        }
        else
        {
            this.goNextPageButton.SetActive(true);
        }


        // Page 2 with 8 per page starts at index 8.
        int startFrom = (this.navCurrentPage - 1) * this.slotsPerPage;

        if (this.calcSysInventory != null)
		{
			this.calcSysInventory.RefreshSpritesBasedInDataManagerEquippedItems();
		}

        //Make as many window as neccessary to fill up all the slots
        foreach (string item_key in this.ListOfItems(startFrom))
        {
            ScriptWorldMapInventorySlot invSlot = ScriptWorldMapInventorySlot.Spawn();
            invSlot.Init(this, i, j, item_key);

            this.listInventorySlots.Add(invSlot);

            // i is the column, wrapping after four, j the row and k the slots placed; the sixth
            // slot lands at column 1, row 1.
            i = (i + 1);

            if (i >= 4)
            {
                i = 0;
                j = (j + 1);
            }
            k += 1;

            // Stops at slotsPerPage even when more items follow, since those belong to the next
            // page.
            if (k >= this.slotsPerPage)
            {
                //window number is approaching more than # of windowspages
                break;
            }
        }

        //fill up remaining windows
        if (k < this.slotsPerPage)
        {
            // With 3 items on the page and 8 per page, 5 empty slots continue the grid from column
            // 3, row 0.
            int emptySlotsToFill = this.slotsPerPage - k;

            for (int ii = 0; ii < emptySlotsToFill; ii++)
            {
                ScriptWorldMapInventorySlot invSlot = ScriptWorldMapInventorySlot.Spawn();
                invSlot.Init(this, i, j, string.Empty);

                this.listInventorySlots.Add(invSlot);

                i = (i + 1);

                if (i >= 4)
                {
                    i = 0;
                    j = (j + 1);
                }
                k += 1;

                if (k >= this.slotsPerPage)
                {
                    //window number is approaching more than # of windowspages
                    break;
                }                
            }
        }

        // Any details shown earlier are hidden, since the slot they came from has been replaced.
        this.HideItemContent();
        
	}

    /// <summary>
    /// Init calls this too, so both disabling the object and changing pages recycle the slots and
    /// clear the lookups.
    /// </summary>
    public void OnDisable()
    {
        // recycle slots
        foreach (var tempInvSlot in this.listInventorySlots)
        {
            tempInvSlot.Recycle();
        }

        this.listInventorySlots.Clear();
        this.dicInventorySlots.Clear();
        this.dicInvSlotButtons.Clear();
    }
	
	private void Update()
	{
	}

    public void HideItemContent()
    {
        goSelectedItemContent.SetActive(false);
    }
    public void ShowItemContentForShop(string itemTitle, string itemDesc, int cost, bool enableBuy, bool enableSell, bool enableStats)
    {
        goSelectedItemContent.SetActive(true);

            // The drop, equip, unequip and use buttons keep whatever state they had.
            goBuyButton.SetActive(enableBuy);
            goSellButton.SetActive(enableSell);
            goStatsButton.SetActive(enableStats);
            
        //Selected item content
        txtItemTitle.text = itemTitle;
        txtItemDescription.text = itemDesc;

        // assuming the cost comes in for the base 1l version of the water, then we're dividng it for the inventory window which is in 100ml mode
        if (this.type == InvRootType.PlayerItems)
        {
            // Integer division, so a cost of 25 shows as 2.
            cost = cost / 10;
        }

        txtItemCost.text = string.Format("{0}", cost);
        
    }

    public void ShowItemContent(string itemTitle, string itemDesc, bool enableDrop, bool enableEquip, bool enableUnequip, bool enableStats)
    {
        goSelectedItemContent.SetActive(true);

        //Selected item content
        txtItemTitle.text = itemTitle;
        txtItemDescription.text = itemDesc;
        
        goDropButton.SetActive(enableDrop);
        goEquipButton.SetActive(enableEquip);
        goUnequipButton.SetActive(enableUnequip);
        // Use is always hidden here, and the buy and sell buttons are left as they were.
        goUseButton.SetActive(false);
        goStatsButton.SetActive(enableStats);
    }
}

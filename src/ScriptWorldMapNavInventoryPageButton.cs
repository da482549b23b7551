/*
 * Shows or hides a previous or next page arrow each frame from the root's current page, and on
 * click rebuilds the root at the neighbouring page. Pages start at 1.
 */
using UnityEngine;

public class ScriptWorldMapNavInventoryPageButton : MonoBehaviour {
    public int NavMod; //-1 to Previous, 1 to Next
    public SpriteRenderer sr_img;
    public BoxCollider boxCollider;

    public ScriptWorldMapInventoryRoot root;
    // Use this for initialization
    void Start () {}
	
	// Update is called once per frame
	void Update () {
        if(NavMod > 0)
        {
            int itemsLeft = 0;
            if(root.type == ScriptWorldMapInventoryRoot.InvRootType.PlayerItems)
            {
                // Counts the items past the current page. With 25 items and 10 per page, page 2
                // gives 5, so Next shows; page 3 gives -5, so it hides. The collider is toggled
                // with the sprite so a hidden arrow takes no clicks.
                itemsLeft = DataManager.playerData.dicOfItems.Count - root.navCurrentPage*root.slotsPerPage;
            }
            else if (root.type == ScriptWorldMapInventoryRoot.InvRootType.EntityItems)
            {
                itemsLeft = root.customDicItems.Count - root.navCurrentPage * root.slotsPerPage;
            }
            if(itemsLeft > 0)
            {
                if(!sr_img.enabled)
                {
                    sr_img.enabled = true;
                    boxCollider.enabled = true;
                }
            }
            else
            {
                if (sr_img.enabled)
                {
                    sr_img.enabled = false;
                    boxCollider.enabled = false;
                }
            }
        }
        else
        {
            // Previous is hidden only on page 1.
            if(root.navCurrentPage == 1)
            {
                if (sr_img.enabled)
                {
                    sr_img.enabled = false;
                    boxCollider.enabled = false;
                }
            }
            else
            {
                if (!sr_img.enabled)
                {
                    sr_img.enabled = true;
                    boxCollider.enabled = true;
                }
            }
        }
	}

    void OnMouseDown()
    {
        // The current page is torn down with OnDisable before Init builds the new one.
        root.OnDisable();
        root.Init(root.navCurrentPage + NavMod);
    }
}

/*
 * Fills a stats panel of UI Text fields from one of three sources, chosen by two flags. Start arms
 * the refresh timer and draws once. After that, Update redraws whenever the timer reports it has
 * fired, every refreshTimeSeconds, 0.5 by default. With isWorldMap false it reads the live main
 * player from GameManagerScript. With isWorldMap and isItemStatViewer both true it shows only the
 * bonuses of the item named by itemStatViewerName. With isWorldMap true alone it computes stats
 * from the saved player data in DataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptPlayerStats : MonoBehaviour {

	public Text txtVal_LVL;
	public Text txtVal_STR;
	public Text txtVal_DEX;
	public Text txtVal_INT;
	public Text txtVal_RAD;
	public Text txtVal_LCK;
	public Text txtVal_AGI;
	public Text txtVal_ATK;
	public Text txtVal_DEF;
	public Text txtVal_CRT;
	public Text txtVal_SPD;
	public Text txtVal_RNG;
	public Text txtVal_MHP;

	private Timer timerUpdate = new Timer();

	/// <summary>
	/// When false, the live in-game player is shown and isItemStatViewer is ignored, so the item
	/// viewer branch is reached only when this is true.
	/// </summary>
	public bool isWorldMap;
	public bool isItemStatViewer;
	/// <summary>
	/// Item key passed to every single-item lookup in the viewer branch; it is read only when both
	/// flags are set.
	/// </summary>
	public string itemStatViewerName = string.Empty;
    /// <summary>
    /// Read only in Start, so changing it afterwards does not change the interval of the running
    /// timer.
    /// </summary>
    public float refreshTimeSeconds = 0.5f;

	private void Start () {
        timerUpdate.Reset(refreshTimeSeconds);
        // Draws once immediately; without this the panel would stay unfilled until the timer first
        // fires.
        Refresh();

    }

	private void Update () {
		// Redraws only on frames where the timer's Update returns true; on all other frames the
		// texts keep their last values.
		if (!(timerUpdate.Update())) { return; }
        Refresh();
	}

    public void Refresh()
    {
        if (!isWorldMap)
        {
            var mPlayer = GameManagerScript._inst._MainPlayer;

            // ingame mode, display all stats for current player
            var classAttributes = GClassLibrary.GetClassAttributes[(int)mPlayer.playerLinage];
            // Each attribute is the class base value for the player's lineage, indexed by the
            // GAttribute value, plus the sum from equipped items; e.g. a base STR of 5 with +2
            // from gear shows 7.
            txtVal_AGI.text = (classAttributes[((int)GAttribute.AGI)] + mPlayer.GetTotalAttributeAdditionByEquippedItems(GAttribute.AGI)).ToString();
            txtVal_STR.text = (classAttributes[((int)GAttribute.STR)] + mPlayer.GetTotalAttributeAdditionByEquippedItems(GAttribute.STR)).ToString();
            txtVal_DEX.text = (classAttributes[((int)GAttribute.DEX)] + mPlayer.GetTotalAttributeAdditionByEquippedItems(GAttribute.DEX)).ToString();
            txtVal_LCK.text = (classAttributes[((int)GAttribute.LCK)] + mPlayer.GetTotalAttributeAdditionByEquippedItems(GAttribute.LCK)).ToString();
            txtVal_INT.text = (classAttributes[((int)GAttribute.INT)] + mPlayer.GetTotalAttributeAdditionByEquippedItems(GAttribute.INT)).ToString();
            txtVal_RAD.text = (classAttributes[((int)GAttribute.RAD)] + mPlayer.GetTotalAttributeAdditionByEquippedItems(GAttribute.RAD)).ToString();

            // Exactly one of the four flags is set per call to pick which total comes back: ATK
            // here, then DEF, then range.
            int totalATK = mPlayer.Get_ATK_DEF_RANGE_FromAllEquippedItems(true, false, false, false);
            txtVal_ATK.text = totalATK.ToString();

            int totalDEF = mPlayer.Get_ATK_DEF_RANGE_FromAllEquippedItems(false, true, false, false);
            txtVal_DEF.text = totalDEF.ToString();

            int totalRange = mPlayer.Get_ATK_DEF_RANGE_FromAllEquippedItems(false, false, true, false);
            txtVal_RNG.text = totalRange.ToString();

            // Speed per frame is a small fraction, so it is scaled by 10000 and rounded to a whole
            // number; e.g. 0.0035 becomes 35.
            int spd = (int)Mathf.Round(mPlayer.playerSpeedPerFrame * 10000f); // weird but works for non-fractioned points
            txtVal_SPD.text = (spd.ToString());

            // Crit chance is a fraction turned into a percentage; e.g. 0.15 becomes 15.
            int crt = (int)Mathf.Round(mPlayer.Get_CRIT_FromAllEquippedItems() * 100);
            txtVal_CRT.text = (crt.ToString());

            int maxHealth = mPlayer.MaxHP;
            txtVal_MHP.text = (maxHealth.ToString());

            int lvl = mPlayer.Level;
            // Only this branch prefixes the level with x; the saved-data branch shows the bare
            // number.
            txtVal_LVL.text = ("x" + lvl.ToString());

        }
        else if (isItemStatViewer)
        {
            // item stat viewer mode, display all stats for current player PLUS item
            int valAgiItem = 0, valStrItem = 0, valDexItem = 0, valLckItem = 0, valIntItem = 0, valRadItem = 0;
            // Each line stores the item's bonus for one attribute and tests it in the same
            // expression, showing a dash instead of 0. No class base value is added here, so only
            // the item's own contribution appears.
            txtVal_AGI.text = (valAgiItem = PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromSingleItem(itemStatViewerName, GAttribute.AGI)) == 0 ? "-" : valAgiItem.ToString();
            txtVal_STR.text = (valStrItem = PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromSingleItem(itemStatViewerName, GAttribute.STR)) == 0 ? "-" : valStrItem.ToString();
            txtVal_DEX.text = (valDexItem = PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromSingleItem(itemStatViewerName, GAttribute.DEX)) == 0 ? "-" : valDexItem.ToString();
            txtVal_LCK.text = (valLckItem = PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromSingleItem(itemStatViewerName, GAttribute.LCK)) == 0 ? "-" : valLckItem.ToString();
            txtVal_INT.text = (valIntItem = PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromSingleItem(itemStatViewerName, GAttribute.INT)) == 0 ? "-" : valIntItem.ToString();
            txtVal_RAD.text = (valRadItem = PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromSingleItem(itemStatViewerName, GAttribute.RAD)) == 0 ? "-" : valRadItem.ToString();

            int totalATK = PlayerScript.Get_ATK_DEF_RANGE_FromAllEquippedItemsFromSingleItem(itemStatViewerName, true, false, false, false);
            txtVal_ATK.text = totalATK == 0 ? "-" : totalATK.ToString();

            int totalDEF = PlayerScript.Get_ATK_DEF_RANGE_FromAllEquippedItemsFromSingleItem(itemStatViewerName, false, true, false, false);
            txtVal_DEF.text = totalDEF == 0 ? "-" : totalDEF.ToString();

            int totalRange = PlayerScript.Get_ATK_DEF_RANGE_FromAllEquippedItemsFromSingleItem(itemStatViewerName, false, false, true, false);
            txtVal_RNG.text = totalRange == 0 ? "-" : totalRange.ToString();

            // Speed and crit use the same scaling as the live branch, so one item's figures read
            // on the same scale as a player's totals.
            int spd = (int)Mathf.Round(GBalancingLibrary.GetPlayerSpeedPerFrameBySingleItem(itemStatViewerName) * 10000f); // weird but works for non-fractioned points
            txtVal_SPD.text = spd == 0 ? "-" : spd.ToString();

            int crt = (int)Mathf.Round(PlayerScript.Get_CRIT_FromAllEquippedItemsBySingleItem(itemStatViewerName) * 100);
            txtVal_CRT.text = crt == 0 ? "-" : crt.ToString();

            // Max HP here comes from the item alone through the balancing library. The level text
            // is never written in this branch and keeps its previous content.
            int maxHealth = GBalancingLibrary.CalculateMaxHP_BySingleItem(itemStatViewerName, true);
            txtVal_MHP.text = (maxHealth) == 0 ? "-" : maxHealth.ToString();
        }
        else
        {
            // just showing base stats, no variation
            var classAttributes = GClassLibrary.GetClassAttributes[((int)DataManager.playerData.playerLinage)];
            // Same formula as the live branch, but lineage and equipped items come from the saved
            // player data, so this branch never reads GameManagerScript's main player.
            txtVal_AGI.text = (classAttributes[((int)GAttribute.AGI)] + PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromDataManager(GAttribute.AGI)).ToString();
            txtVal_STR.text = (classAttributes[((int)GAttribute.STR)] + PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromDataManager(GAttribute.STR)).ToString();
            txtVal_DEX.text = (classAttributes[((int)GAttribute.DEX)] + PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromDataManager(GAttribute.DEX)).ToString();
            txtVal_LCK.text = (classAttributes[((int)GAttribute.LCK)] + PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromDataManager(GAttribute.LCK)).ToString();
            txtVal_INT.text = (classAttributes[((int)GAttribute.INT)] + PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromDataManager(GAttribute.INT)).ToString();
            txtVal_RAD.text = (classAttributes[((int)GAttribute.RAD)] + PlayerScript.GetTotalAttributeAdditionByEquippedItemsFromDataManager(GAttribute.RAD)).ToString();

            int totalATK = PlayerScript.Get_ATK_DEF_RANGE_FromAllEquippedItemsFromDataManager(true, false, false, false);
            txtVal_ATK.text = totalATK.ToString();

            int totalDEF = PlayerScript.Get_ATK_DEF_RANGE_FromAllEquippedItemsFromDataManager(false, true, false, false);
            txtVal_DEF.text = totalDEF.ToString();

            int totalRange = PlayerScript.Get_ATK_DEF_RANGE_FromAllEquippedItemsFromDataManager(false, false, true, false);
            txtVal_RNG.text = totalRange.ToString();

            int spd = (int)Mathf.Round(PlayerScript.playerSpeedPerFrameByDataManager * 10000f);
            txtVal_SPD.text = spd.ToString();

            int crt = (int)Mathf.Round(PlayerScript.Get_CRIT_FromAllEquippedItemsByDataManager() * 100);
            txtVal_CRT.text = crt.ToString();

            // Max HP is computed from the saved lineage and equipped-item dictionary rather than
            // read from a player object.
            int maxHealth = GBalancingLibrary.CalculateMaxHP(DataManager.playerData.playerLinage, DataManager.playerData.dicEquippedItems, true);
            txtVal_MHP.text = (maxHealth).ToString();

            int lvl = PlayerScript.LevelByDataManager;
            txtVal_LVL.text = (lvl.ToString());
        }
    }
}

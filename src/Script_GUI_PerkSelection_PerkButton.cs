/*
 * Handles one perk choice button on the perk selection screen. All buttons share the static
 * selectedIndex and selectedPerk: a touch writes this button's index and perk there. In Update,
 * each button compares the shared index with its own and, only when its state changes, switches
 * its selected or unselected sprite and, on selection, sets the title, description and preview
 * sprite. Descriptions come from a fixed table keyed by perk.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Script_GUI_PerkSelection_PerkButton : MonoBehaviour {

    /// <summary>
    /// Update reads this table with the indexer, so any perk assigned to a button needs an entry
    /// here; without one, selecting that button throws KeyNotFoundException.
    /// </summary>
    static Dictionary<GPerk, string> dicPerkDescriptions = new Dictionary<GPerk, string>()
    {
        {GPerk.Necromancer,"Summons 1 to 5 undead creatures based on experience level that will attack the same target as the summoner or the nearest enemy if it is not attacking. The overall effectiveness (damage, speed, etc) of the creatures will depend on the INT attribute." },
        {GPerk.Teleporter,"Teleports to the selected tile." },
        {GPerk.Marathoner,"Activates a lengthy but rather slower haste that multiplies the caster movement speed for 30 seconds."},
        {GPerk.Berserker,"Next 5 melee hits will be critical hit."},
        {GPerk.Sniper,"Next gun shoot will 1 hit KO."},
        {GPerk.Scroll_Master,"Creates a random scroll."},
        {GPerk.Ghost,"Cloaks for 3 seconds, if gun shoots within the 3 seconds period will critical hit."},
        {GPerk.Herbalist,"Creates a health potion."},
        {GPerk.Bear_Hunter,"Puts a trap that will activate when an enemy steps in."},
        {GPerk.Neo,"For the next 5 seconds or 10 hits (whatever happens first) will evade all melee hits and gun shoots."},
        {GPerk.Priest,"PASSIVE Regenerates health after 5 seconds of no movement or attacks."},
        {GPerk.Deity,"For 2 seconds touch any enemy on screen and a mighty thunder will bolt from the sky."},
        {GPerk.Tribalist,"PASSIVE: Cannot use weapons. Excels in melee combat."},
        {GPerk.Loyalist,"Can only be activated at 80% or above health. Health goes down to 25%, for 6 seconds, all gunshots and melee hits will critical hit and 30% more damage."},
        {GPerk.Cannibal,"PASSIVE: Can eat dead corpses to restore health. Cannot use potions and can become sick more frequently."},
        {GPerk.Titan,"For 5 seconds will be inmune to all shots, only melee hits will affect."},
        {GPerk.Armadillo,"Passive: Melee hits does 40% back to the enemies."},
        {GPerk.Radiationist,"Passive: Inmune to radiation"},
        {GPerk.Vampire,"Passive: Regains health by damaging enemies."},
        {GPerk.Cowboy,"Passive: Every 3rd gunshot will trigger an automatic second shot to a target's nearby"},
        {GPerk.Bomberman,"Drops a bomb to the floor that makes AoE damage in a cross explosion."},
        {GPerk.Ripley_Hunter,"Transform into an Alien for 5 seconds, can only melee hit, moves faster and leaps into targets, damage melee hit is increased by 20%"},
        {GPerk.Pyromaniac,"For 3 seconds leaves a Fire Ember on every trail step. Passive: Inmune to fire."},
        {GPerk.Time_Shifter,"Passive: Action turn cooldown is 20% lower. For every INT point 0.5% is further lowered (Max 60%)"},
        {GPerk.Skywalker,"Teleports to a random world location."},
        {GPerk.Master_Mind,"Select an enemy target to control his mind to fight for you for 10 seconds."},
        {GPerk.Alchemist,"Converts selected items to gold."},
        {GPerk.Quantum_Shifter,"Select an enemy target to swap positions."},
        {GPerk.Fire_Mage,"Select an enemy target to cast a Fireball."},
    };

    public Text txtTitle;
    public Text txtDescription;

    public GPerk gPerk;

    public static int selectedIndex = -1;
    public static GPerk selectedPerk;

    public int index;

    public SpriteRenderer srToChangeWhenSelected;

    GameObject goSprSelected;
    GameObject goSprNotSelected;
    Sprite classSprite;

    /// <summary>
    /// Tracks what this button is currently showing, so Update rewrites sprites and texts only when
    /// the selection changes.
    /// </summary>
    bool isShowingSelected;

    private void Start()
    {
        // Children must be named spr_selected, spr_notselected and srClassSprite; Find returns
        // null otherwise, and the member access on it throws.
        goSprSelected = transform.Find("spr_selected").gameObject;
        goSprNotSelected = transform.Find("spr_notselected").gameObject;
        classSprite = transform.Find("srClassSprite").GetComponent<SpriteRenderer>().sprite;

        // The default selection is index 1 with Necromancer, and each button's Start resets it to
        // that, including one chosen earlier; the look is set from that selection.
        selectedIndex = 1;
        selectedPerk = GPerk.Necromancer;
        goSprSelected.SetActive(selectedIndex == index);
        goSprNotSelected.SetActive(selectedIndex != index);
    }

    private void Update()
    {
        // On becoming selected, the button also puts its class sprite into srToChangeWhenSelected
        // and writes the title with underscores as spaces, so Scroll_Master shows as "Scroll
        // Master". Deselection leaves those alone, so they keep the newest selection.
        if(selectedIndex == index && isShowingSelected == false)
        {
            isShowingSelected = true;
            goSprSelected.SetActive(true);
            goSprNotSelected.SetActive(false);
            srToChangeWhenSelected.sprite = classSprite;

            txtTitle.text = gPerk.ToString().Replace("_", " ");
            txtDescription.text = dicPerkDescriptions[gPerk];
        }
        else if(selectedIndex != index && isShowingSelected)
        {
            isShowingSelected = false;
            goSprSelected.SetActive(false);
            goSprNotSelected.SetActive(true);
        }
    }

    /// <summary>
    /// Touch handler that makes this button the shared selection; each button's next Update redraws
    /// from it.
    /// </summary>
    public void cOnTouch()
    {
        selectedIndex = index;
        selectedPerk = gPerk;
    }
}

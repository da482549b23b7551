/*
 * Mirrors the main player's gold count, slain-enemy count and aggro state into the top HUD every
 * frame. Each Text is rewritten only when its shown string differs, and the aggro marker is
 * toggled only when its active state disagrees with the player's flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptGUITopGold : MonoBehaviour
{
    public Text txtShowGold;
    public Text txtShowSlayers;
    public GameObject goAggroNotify;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        int cantGold = GameManagerScript._inst._MainPlayer.GetItemCount("Gold");
        // The comparison is done on strings, so the label is only touched when the visible number
        // actually changes.
        if (cantGold.ToString() != txtShowGold.text)
        {
            txtShowGold.text = cantGold.ToString();
            // The Text component is disabled and re-enabled right after its text is set, the same
            // toggle ScriptGameLog uses to make a refresh take effect.
            txtShowGold.enabled = false;
            txtShowGold.enabled = true;
        }
        int slayedEnemies = GameManagerScript._inst._MainPlayer.slayedEnemies;
        if (slayedEnemies.ToString() != txtShowSlayers.text)
        {
            txtShowSlayers.text = slayedEnemies.ToString();
            txtShowSlayers.enabled = false;
            txtShowSlayers.enabled = true;
        }
        if (GameManagerScript._inst._MainPlayer.hasAggro && !goAggroNotify.activeSelf)
        {
            goAggroNotify.SetActive(true);
        }
        else if (!GameManagerScript._inst._MainPlayer.hasAggro && goAggroNotify.activeSelf)
        {
            goAggroNotify.SetActive(false);
        }
    }
}

using UnityEngine;

/// <summary>
/// Shows or hides three cripple effect objects for the hand, eyes and foot. On the world map, the
/// state comes from the shared condition container; elsewhere it comes from the assigned player's
/// flags. Without a player outside the world map, nothing changes.
/// </summary>
public class ScriptPlayerCripple : MonoBehaviour
{
	public PlayerScript player;
	public GameObject goPS_Hand;
	public GameObject goPS_Eyes;
	public GameObject goPS_Foot;
    public bool isWorldMap;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        bool isBody = false;
        bool isEyes = false;
        bool isLegs = false;
        if (isWorldMap == true)
        {
            // The hand effect is driven by the Cripple_Hand condition here and by is_cripple_body
            // in battle.
            isBody = ScriptWorldMapConditionsContainer.HasCondition(ScriptWorldMapConditionRow.ConditionType.Cripple_Hand);
            isEyes = ScriptWorldMapConditionsContainer.HasCondition(ScriptWorldMapConditionRow.ConditionType.Cripple_Eye);
            isLegs = ScriptWorldMapConditionsContainer.HasCondition(ScriptWorldMapConditionRow.ConditionType.Cripple_Foot);
        }
        else
        {
            if (player == null)
                return;
            isBody = player.is_cripple_body;
            isEyes = player.is_cripple_eyes;
            isLegs = player.is_cripple_legs;
        }

        // Activation happens only when the object is inactive. The else branch tests only that the
        // reference exists, so SetActive(false) is called every frame while the flag is off.
        if (isBody && !goPS_Hand.gameObject.activeSelf)
        {
            goPS_Hand.gameObject.SetActive(true);
        }
        else if (!isBody && goPS_Hand)
        {
            goPS_Hand.gameObject.SetActive(false);
        }

        if (isEyes && !goPS_Eyes.gameObject.activeSelf)
        {
            goPS_Eyes.gameObject.SetActive(true);
        }
        else if (!isEyes && goPS_Eyes)
        {
            goPS_Eyes.gameObject.SetActive(false);
        }

        if (isLegs && !goPS_Foot.gameObject.activeSelf)
        {
            goPS_Foot.gameObject.SetActive(true);
        }
        else if (!isLegs && goPS_Foot)
        {
            goPS_Foot.gameObject.SetActive(false);
        }
	}
}

/*
 * Builds a layered character from six sprite parts (weapon, hair, face accessory, face, body,
 * legs) and animates a two-step walking bob. Awake fills a static sprite table once, keyed by
 * body-type index and variant number. Init reads the per-instance dicCalcBodySysConfs map, where a
 * value is a variant number and 0 means hidden, picks random variants for missing parts and
 * assigns the sprites. The Set and Advance methods edit that map and then call Init again. Update
 * flips between the up and down stances on a timer while the player walks, and a probability timer
 * limits how often step sounds play.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CalcSysScript : MonoBehaviour
{
	public SpriteRenderer SR_Weapon;
	public SpriteRenderer SR_Helmet;
	public SpriteRenderer SR_Accesory;
	public SpriteRenderer SR_Face;
	public SpriteRenderer SR_Body;
	public SpriteRenderer SR_Legs;
	public AudioClip soundStep;
	public AudioSource audioSourceStep;
	public bool disableUpdate;
	public Transform moveTransform;
	public PlayerScript playerScript;
	[HideInInspector]
	public bool enableSoundStepTimerProb = false;
	//Probability cooldown (in seconds) to play another sound step effect
	private const int probToSoundStepOnProb = 40;
	 
	public Timer timerEffectStepUpDown = new Timer();
	public float intervalTimerEffectStepUpDown = 0.1f;

	/// <summary>
	/// Variant count per body part; variants run from 1 to the maximum, matching the sprite names
	/// loaded in Awake and the wrap in AdvanceBodyTypeIndexAndRefresh.
	/// </summary>
	const int MAX_W = 19;
	const int MAX_H = 25;
	const int MAX_A = 7;
	const int MAX_F = 11;
	const int MAX_B = 11;
	const int MAX_L = 6;

	/// <summary>
	/// When set, Init fills absent hair, face, accessory, body and legs entries with variant 1 and
	/// the weapon with 0 (hidden), instead of picking random variants.
	/// </summary>
	public bool setValuesAt1AndWeaponAt0WhereThereIsNoConfBeforeInit = false;

	/// <summary>
	/// Maps (int)CalcSysBodyType to a variant number; 0 disables that part's renderer in Init, and
	/// a missing key makes Init pick a random variant and store it.
	/// </summary>
	public Dictionary<int,int> dicCalcBodySysConfs = new Dictionary<int, int>();

	/// <summary>
	/// Only the count and order of these names are used: Awake casts each position to
	/// CalcSysBodyType, so positions are treated as enum values.
	/// </summary>
	static System.Array arrBodyTypes = Enum.GetNames(typeof(CalcSysBodyType));
	/// <summary>
	/// Local y of moveTransform in the down stance; the stance is detected by exact equality with
	/// this value, so SetMoveGroupDown must write this same constant.
	/// </summary>
	private float moveTransformDelta = -0.022f;
	public bool IsStuffDown
	{
		get { return moveTransform.localPosition.y == moveTransformDelta; }
	}

	public GameObject goRootHuman; 
	public GameObject goRootAlt;
	public SpriteRenderer srRootAlt_1;
	public SpriteRenderer srRootAlt_2;

	/// <summary>
	/// Shared by all instances and filled only by the first Awake; keys come from
	/// ConvertVirtualPosToUniqueID(bodyType, variant, 1).
	/// </summary>
	private static Dictionary<long, Sprite> dicSprites;
	private void Awake()
	{
		if (dicSprites == null)
		{
			dicSprites = new Dictionary<long, Sprite>();

			string spritePrefix = "_w_";
			int variantCount = MAX_H;
			long uniqueIDSprite = 0;

			int indexBodyType = 0;
			foreach (object type in arrBodyTypes)
			{
				// Each position selects a name prefix and a variant count; None is skipped but
				// still advances the index, so the parts after it keep their enum value.
				switch (((CalcSysBodyType)indexBodyType))
				{
					case CalcSysBodyType.Weapon:
						spritePrefix = "_w_";
						variantCount = MAX_W;
						break;
					case CalcSysBodyType.Hair:
						spritePrefix = "_h_";
						variantCount = MAX_H;
						break;
					case CalcSysBodyType.FaceAccesory:
						spritePrefix = "_a_";
						variantCount = MAX_A;
						break;
					case CalcSysBodyType.Face:
						spritePrefix = "_f_";
						variantCount = MAX_F;
						break;
					case CalcSysBodyType.Body:
						spritePrefix = "_b_";
						variantCount = MAX_B;
						break;
					case CalcSysBodyType.Legs:
						spritePrefix = "_l_";
						variantCount = MAX_L;
						break;
					case CalcSysBodyType.None:
						indexBodyType++;
						continue;
				}
				for (int i = 1; i <= variantCount; i++)
				{
					// Example: hair variant 3 loads the sprite "sp_calsys_h_3_" from the
					// "tex_calcsys_1" texture.
					string concat = "sp_calsys" + spritePrefix + i.ToString() + "_";

					Sprite spriteUsed = TextureHelper.GetSprite("tex_calcsys_1", concat);

					uniqueIDSprite = VirtualPosFunctions.ConvertVirtualPosToUniqueID(indexBodyType, i, 1);
					// Dictionary.Add throws on a repeated key, so each (body type, variant) pair
					// must produce a distinct ID.
					dicSprites.Add(uniqueIDSprite, spriteUsed);
				}
				indexBodyType++;
			}
		}
	}

	/// <summary>
	/// NOTE: Do not set conf to 0 even though it exists.
	/// </summary>
	public void SetAllConfsToOne()
	{
		// Uses Add, so it throws if any of these parts already has an entry; the weapon is left
		// absent, so Init would still pick a random weapon.
		dicCalcBodySysConfs.Add((int)CalcSysBodyType.Hair, 1);
		dicCalcBodySysConfs.Add((int)CalcSysBodyType.Face, 1);
		dicCalcBodySysConfs.Add((int)CalcSysBodyType.FaceAccesory, 1);
		dicCalcBodySysConfs.Add((int)CalcSysBodyType.Body, 1);
		dicCalcBodySysConfs.Add((int)CalcSysBodyType.Legs, 1);
	}

	/// <summary>
	/// Down is the base move stance
	/// </summary>
	/// <param name="doSoundStep">If set to <c>true</c> do sound step.</param>
	public void SetMoveGroupDown(bool doSoundStep)
	{
		// The down stance narrows the legs to 80% width and lowers the group by
		// moveTransformDelta; SetMoveGroupUp restores both.
		SR_Legs.gameObject.transform.localScale = new Vector3(0.8f, 1, 1);
		moveTransform.localPosition = new Vector3(0, moveTransformDelta, 0);

		if (doSoundStep)
		{
			if (audioSourceStep != null && soundStep != null)
			{
				// A step sound plays only while the probability timer is idle; when
				// enableSoundStepTimerProb is set, each sound re-arms the timer, and the next
				// sound waits until Update disarms it.
				if (!timerSoundStepProb.enabledFlag)
				{
					if (audioSourceStep.isPlaying)
					{
						audioSourceStep.Stop();
					}
					// The main player, or a missing playerScript, plays at 0.6; any other player
					// plays at 0.15.
					float volume = 0.6f;
					if (playerScript != null)
					{
						if (playerScript.isMainPlayer)
						{
							volume = 0.6f;
						}
						else
						{
							volume = 0.15f;
						}
					}
					audioSourceStep.PlayOneShot(soundStep, volume);
					if (enableSoundStepTimerProb)
					{
						// Resets the timer with 40 / 20.0 = 2.
						timerSoundStepProb.Reset(probToSoundStepOnProb / 20.0f);//The divisor is for each 1/20 seconds a probability is done.
					}
				}
			}
		}

		// The monster display alternates with the stance: the second frame is shown down and the
		// first frame up.
		srRootAlt_1.gameObject.SetActive(false);
		srRootAlt_2.gameObject.SetActive(true);
	}

	/// <summary>
	/// Up is the moving stance
	/// </summary>
	public void SetMoveGroupUp()
	{
		SR_Legs.gameObject.transform.localScale = new Vector3(1, 1, 1);
		moveTransform.localPosition = new Vector3(0, 0, 0);

		srRootAlt_1.gameObject.SetActive(true);
		srRootAlt_2.gameObject.SetActive(false);
	}

	void Update()
	{
		// Once the armed timer reports done, a RandResult(probToSoundStepOnProb) roll decides
		// whether to disarm it; after a failed roll it stays armed for another check.
		if (enableSoundStepTimerProb && timerSoundStepProb.enabledFlag)
		{
			if (timerSoundStepProb.Update() && RandomHelper.RandResult(probToSoundStepOnProb))
			{
				timerSoundStepProb.enabledFlag = false;
			}
		}

		// The sound timer above keeps running before the player is initialised; only the stance
		// animation waits for IsInited and disableUpdate.
		if (playerScript == null || !playerScript.IsInited)
		{
			return;
		}

		if (disableUpdate)
		{
			return;
		}

		// While walking, each timer tick flips the stance and plays a step on every move down;
		// when the player stops, the timer is reset and the figure is held up.
		if (playerScript.isWalking)
		{
			if (playerScript != null)
			{
				if (timerEffectStepUpDown.Update())
				{
					if (moveTransform.localPosition.y == moveTransformDelta)
					{
						SetMoveGroupUp();
					}
					else
					{
						SetMoveGroupDown(true);
					}
				}
			}
		}
		else
		{
			timerEffectStepUpDown.Reset(intervalTimerEffectStepUpDown);
			SetMoveGroupUp();
		}
	}

	public Timer timerSoundStepProb = new Timer();

	/// <summary>
	/// Flips the stance once on demand, using the same height test as Update.
	/// </summary>
	public void SwitchUpDownWalkingEffect(bool doSoundStep)
	{
		if (moveTransform.localPosition.y == moveTransformDelta)
		{
			SetMoveGroupUp();
		}
		else
		{
			SetMoveGroupDown(doSoundStep);
		}
	}

	/// <summary>
	/// Switches to the two-frame monster display. Example: "Big Rat" becomes "big_rat", which loads
	/// spr_mons_big_rat_1 and spr_mons_big_rat_2 from tex_mons_1.
	/// </summary>
	public void InitAsAlt(string monsterName)
	{
		enableSoundStepTimerProb = false;
		timerSoundStepProb.enabledFlag = false;

		monsterName = monsterName.ToLower().Replace(" ", "_");

		srRootAlt_1.sprite = TextureHelper.GetSprite("tex_mons_1", string.Format("spr_mons_{0}_1", monsterName));
		srRootAlt_2.sprite = TextureHelper.GetSprite("tex_mons_1", string.Format("spr_mons_{0}_2", monsterName));

		goRootHuman.SetActive(false);
		goRootAlt.SetActive(true);
	}

	/// <summary>
	/// Turns off the step-sound timer and shows the human root; callers that want rate-limited step
	/// sounds must set enableSoundStepTimerProb again after each Init.
	/// </summary>
	public void Init()
	{
		enableSoundStepTimerProb = false;
		timerSoundStepProb.enabledFlag = false; 

        goRootHuman.SetActive(true);
		goRootAlt.SetActive(false);

		if (setValuesAt1AndWeaponAt0WhereThereIsNoConfBeforeInit)
		{
			if (!dicCalcBodySysConfs.ContainsKey((int)CalcSysBodyType.Hair))
			{
				dicCalcBodySysConfs.Add((int)CalcSysBodyType.Hair, 1);
			}

			if (!dicCalcBodySysConfs.ContainsKey((int)CalcSysBodyType.Face))
			{
				dicCalcBodySysConfs.Add((int)CalcSysBodyType.Face, 1);
			}

			if (!dicCalcBodySysConfs.ContainsKey((int)CalcSysBodyType.FaceAccesory))
			{
				dicCalcBodySysConfs.Add((int)CalcSysBodyType.FaceAccesory, 1);
			}

			if (!dicCalcBodySysConfs.ContainsKey((int)CalcSysBodyType.Body))
			{
				dicCalcBodySysConfs.Add((int)CalcSysBodyType.Body, 1);
			}

			if (!dicCalcBodySysConfs.ContainsKey((int)CalcSysBodyType.Legs))
			{
				dicCalcBodySysConfs.Add((int)CalcSysBodyType.Legs, 1);
			}

			if (!dicCalcBodySysConfs.ContainsKey((int)CalcSysBodyType.Weapon))
			{
				dicCalcBodySysConfs.Add((int)CalcSysBodyType.Weapon, 0);
			}
		}

		int variantCount = -1;
		SpriteRenderer spriteRendererUsed = null;
		CalcSysBodyType bodyType = CalcSysBodyType.None;
		// Positions 1 to 6 give each part its variant count, renderer and body type; hair is drawn
		// by SR_Helmet.
		for (int i = 1; i <= 6; i++)
		{
			switch (i)
			{
				case 1:
					variantCount = MAX_W;
					spriteRendererUsed = SR_Weapon;
					bodyType = CalcSysBodyType.Weapon;
					break;
				case 2:
					variantCount = MAX_H;
					spriteRendererUsed = SR_Helmet;
					bodyType = CalcSysBodyType.Hair;
					break;
				case 3:
					variantCount = MAX_A;
					spriteRendererUsed = SR_Accesory;
					bodyType = CalcSysBodyType.FaceAccesory;
					break;
				case 4:
					variantCount = MAX_F;
					spriteRendererUsed = SR_Face;
					bodyType = CalcSysBodyType.Face;
					break;
				case 5:
					variantCount = MAX_B;
					spriteRendererUsed = SR_Body;
					bodyType = CalcSysBodyType.Body;
					break;
				case 6:
					variantCount = MAX_L;
					spriteRendererUsed = SR_Legs;
					bodyType = CalcSysBodyType.Legs;
					break;
			}

			int configUsed = -1;
			if (!dicCalcBodySysConfs.ContainsKey((int)bodyType))
			{
				// The int overload of Random.Range excludes its upper bound, so the +1 lets
				// variantCount itself be chosen; for example, legs get 1 to 6.
				configUsed = UnityEngine.Random.Range(1, variantCount + 1);
				dicCalcBodySysConfs.Add((int)bodyType, configUsed);
			}
			else
			{
				// A stored 0 disables the renderer and skips the sprite lookup; any other value
				// re-enables the renderer below.
				if (dicCalcBodySysConfs[(int)bodyType] == 0)
				{
					spriteRendererUsed.enabled = false;
					continue;
				}

				configUsed = dicCalcBodySysConfs[(int)bodyType];
			}

			if (!spriteRendererUsed.enabled)
			{
				spriteRendererUsed.enabled = true;
			}

			long uniqueIDSprite = VirtualPosFunctions.ConvertVirtualPosToUniqueID((int)bodyType, configUsed, 1);
			// The indexer throws KeyNotFoundException when the stored variant is outside 1 to the
			// part's maximum, for example face variant 12.
			spriteRendererUsed.sprite = dicSprites[uniqueIDSprite];
		}
	}

	/// <summary>
	/// Moves a part to its next variant and wraps from the maximum back to 1 (hair 25 becomes 1). A
	/// missing entry is seeded at 1 and so becomes 2; a hidden part (0) becomes 1.
	/// </summary>
	public void AdvanceBodyTypeIndexAndRefresh(CalcSysBodyType bodyType)
	{
		if (!dicCalcBodySysConfs.ContainsKey((int)bodyType))
		{
			dicCalcBodySysConfs.Add((int)bodyType, 1);
		}

		int maxSlot = -1;

		switch (bodyType)
		{
			case CalcSysBodyType.Hair:
				maxSlot = MAX_H;
				break;
			case CalcSysBodyType.Face:
				maxSlot = MAX_F;
				break;
			case CalcSysBodyType.FaceAccesory:
				maxSlot = MAX_A;
				break;
			case CalcSysBodyType.Body:
				maxSlot = MAX_B;
				break;
			case CalcSysBodyType.Legs:
				maxSlot = MAX_L;
				break;
			case CalcSysBodyType.Weapon:
				maxSlot = MAX_W;
				break;
		}

		int newValue = (dicCalcBodySysConfs[(int)bodyType] + 1);
		if (newValue > maxSlot)
		{
			newValue = 1;
		}

		dicCalcBodySysConfs[(int)bodyType] = newValue;

		Init();
	}

	/// <summary>
	/// Maps the race to a face variant from 1 to 11, in line with MAX_F; a race not listed leaves
	/// 0, which hides the face.
	/// </summary>
	public void SetCalcSysWearBasedOnRace(GRace race)
	{
		int index = 0;

		switch (race)
		{
			case GRace.Human:
				index = 1;
				break;
			case GRace.Eyego:
				index = 2;
				break;
			case GRace.Demon:
				index = 3;
				break;
			case GRace.Ztrulhus:
				index = 4;
				break;
			case GRace.Hybrathot:
				index = 5;
				break;
			case GRace.Nuryakrothep:
				index = 6;
				break;
			case GRace.Reptile:
				index = 7;
				break;
			case GRace.Mazamba:
				index = 8;
				break;
			case GRace.Undead:
				index = 9;
				break;
			case GRace.Vampire:
				index = 10;
				break;
			case GRace.Robot:
				index = 11;
				break;
		}

		SetBodyTypeIndexAndRefresh(CalcSysBodyType.Face, index);
	}

	/// <summary>
	/// Stores the variant, rebuilds through Init, then resets the part's tint to opaque white,
	/// which clears any colour set by the overload that takes a colour.
	/// </summary>
	public void SetBodyTypeIndexAndRefresh(CalcSysBodyType bodyType, int index)
	{
		if (!dicCalcBodySysConfs.ContainsKey((int)bodyType))
		{
			dicCalcBodySysConfs.Add((int)bodyType, 1);
		}

		dicCalcBodySysConfs[(int)bodyType] = index;

		Init();

		SpriteRenderer srUsed = GetSRBasedOnBodyType(bodyType);
		srUsed.color = new Color(1f, 1f, 1f, 1f);
	}

	/// <summary>
	/// Sets the body type empty and refreshes.
	/// </summary>
	/// <param name="bodyType">Body type.</param>
	public void SetBodyTypeEmptyAndRefresh(CalcSysBodyType bodyType)
	{
		// Storing 0 makes Init disable this part's renderer.
		if (!dicCalcBodySysConfs.ContainsKey((int)bodyType))
		{
			dicCalcBodySysConfs.Add((int)bodyType, 0);
		}
		else
		{
			dicCalcBodySysConfs[(int)bodyType] = 0;
		}

		Init();
	}

	public void SetBodyTypeIndexAndRefresh(CalcSysBodyType bodyType, int index, Color color)
	{
		if (!dicCalcBodySysConfs.ContainsKey((int)bodyType))
		{
			dicCalcBodySysConfs.Add((int)bodyType, 1);
		}

		dicCalcBodySysConfs[(int)bodyType] = index;

		Init();

		SpriteRenderer srUsed = GetSRBasedOnBodyType(bodyType);
		srUsed.color = color;
	}

	public bool IsBodyPartEnabled(CalcSysBodyType bodyType)
	{
		// Reads the renderer's enabled flag, which Init clears for parts stored as 0.
		SpriteRenderer srUsed = GetSRBasedOnBodyType(bodyType);

		return srUsed.enabled;
	}

	/// <summary>
	/// Gets the sprite renderer body type
	/// </summary>
	public SpriteRenderer GetSRBasedOnBodyType(CalcSysBodyType bodyType)
	{
		// Returns null for None, so callers that set a colour or read enabled with None would
		// throw.
		SpriteRenderer srUsed = null;
		switch (bodyType)
		{
			case CalcSysBodyType.Hair:
				srUsed = SR_Helmet;
				break;
			case CalcSysBodyType.Face:
				srUsed = SR_Face;
				break;
			case CalcSysBodyType.FaceAccesory:
				srUsed = SR_Accesory;
				break;
			case CalcSysBodyType.Body:
				srUsed = SR_Body;
				break;
			case CalcSysBodyType.Legs:
				srUsed = SR_Legs;
				break;
			case CalcSysBodyType.Weapon:
				srUsed = SR_Weapon;
				break;
		}

		return srUsed;
	}

	/// <summary>
	/// Rebuilds the character from saved player data: it clears the map, fills defaults with the
	/// weapon hidden, sets the face from the race, then applies each equipped CalcSys item's part,
	/// variant and tint in turn. Each step calls Init, and a later item overwrites an earlier one
	/// on the same part.
	/// </summary>
	public void RefreshSpritesBasedInDataManagerEquippedItems()
	{
		dicCalcBodySysConfs.Clear();
		// The flag stays set afterwards, so later Init calls on this instance also fill missing
		// parts with defaults instead of random variants.
		setValuesAt1AndWeaponAt0WhereThereIsNoConfBeforeInit = true;
		Init();
		SetCalcSysWearBasedOnRace(DataManager.playerData.playerRace);

		foreach (KeyValuePair<int, string> kpv in DataManager.playerData.dicEquippedItems)
		{
			GItemInfo itemInfo = GClassLibrary.GetItemInfo(kpv.Value);
			if (itemInfo.itemSystemType == GItemSystemType.CalcSys)
			{
				SetBodyTypeIndexAndRefresh(itemInfo.wearType, itemInfo.wearTypeIndex, itemInfo.color);
			}
		}
	}

}

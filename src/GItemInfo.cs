/*
 * Describes one kind of item as a value type: its stat modifiers, combat properties, usage and
 * after-use behaviour, price, cooldown and up to three weapon attack modes. Because it is a
 * struct, each assignment or method argument gets a copy, so changing a property on a copy leaves
 * the stored item unchanged. SetSpriteIcon is the only behaviour: it resolves the icon through
 * TextureHelper's sprite cache and tints it.
 */
using UnityEngine;

public struct GItemInfo {
	public GItemSystemType itemSystemType { get; set; }
	public string name { get; set; }
	public string textureName { get; set; }
	public string spriteName { get; set; }

	public string spriteName_DuringCooldown { get; set; }

	public string description { get; set; }
	public CalcSysBodyType wearType { get; set; }
	public int wearTypeIndex { get; set; }
	public int attMod_STR { get; set; }
	public int attMod_DEX { get; set; }
	public int attMod_INT { get; set; }
	public int attMod_RAD { get; set; }
	public int attMod_LCK { get; set; }
	public int attMod_SPD { get; set; }

	// Properties
	public int prop_ATK { get; set; }				// attack points
	public int prop_DEF { get; set; }				// defense points
	public int prop_ATK_RANGE { get; set; }			// distancia de ataque (pensado para armas cuerpo a cuerpo)

	public int prop_VISION_RANGE { get; set; }		// rango de vision

	public float prop_CRIT_CHANCE { get; set; }		// probabilidad de crítico

	public bool isWorldMapItem { get; set; }
	public Color color { get; set; }

	public GDragSelfBehaviour dragSelfBehaviour { get; set; }

	public GItemUsageType itemUsageType { get; set; }

	/// <summary>
	/// This is a public field, not an auto-property like its neighbours, but it is read and written
	/// the same way.
	/// </summary>
	public GItemBehaviourAfterUse behaviourAfterUse;


	public GItemUniqueBehaviour itemUniqueBehaviour { get; set; }

	/// <summary>
	/// The three itemUniqueBehaviour_Value slots hold numeric parameters for itemUniqueBehaviour;
	/// this struct gives them no fixed meaning.
	/// </summary>
	public float itemUniqueBehaviour_Value_1 { get; set; }

	public float itemUniqueBehaviour_Value_2 { get; set; }

	public float itemUniqueBehaviour_Value_3 { get; set; }

	public float useCooldownSeconds { get; set; }

	public int basePrice { get; set; }

	public GWeaponType weaponType { get; set; }

	/// <summary>
	/// Looks up spriteName inside the texture at textureName and applies the item colour.
	/// TextureHelper throws if textureName is empty or the sprite is not in that texture. A
	/// default-constructed item has a null textureName, so the length check there throws
	/// NullReferenceException.
	/// </summary>
	public void SetSpriteIcon(SpriteRenderer sr) {
		Sprite sprite = TextureHelper.GetSprite (textureName, spriteName);
		sr.sprite = sprite;
		sr.color = color;
	}

	public int lootLevel { get; set; }
	public int itemEffectiveness { get; set; }

	public WeaponAttackMode WeaponMode_1 { get; set; }
	public WeaponAttackMode WeaponMode_2 { get; set; }
	public WeaponAttackMode WeaponMode_3 { get; set; }
}

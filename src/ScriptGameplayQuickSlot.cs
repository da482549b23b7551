/*
 * Registers quick-slot UI elements in a static dictionary keyed by index. Each slot's Awake clears
 * the dictionary, and in Start each slot takes the current count as its index, so indexes run 0 to
 * n-1 in Start order and replace any index set in the inspector. AreAllQuickSlotsUnaknowledged
 * returns false on the first slot that ScriptTouchPointer reports as acknowledged, and true when
 * no slot is acknowledged or there are none.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScriptGameplayQuickSlot : MonoBehaviour
{
    static Dictionary<int, ScriptGameplayQuickSlot> dicQuickslots = new Dictionary<int, ScriptGameplayQuickSlot>();

    public SpriteRenderer leftBotItemSprite;
    public Text leftBotItemText;

    public int index;
    [HideInInspector]
    public bool isBeingTouchedByGrababble;

    public string itemSet = string.Empty;

    public static int QuantityOfQuickSlots { get { return dicQuickslots.Count; } }


    public static bool AreAllQuickSlotsUnaknowledged()
    {
        for (int i = 0, len = ScriptGameplayQuickSlot.QuantityOfQuickSlots; i < len; i++)
        {
            ScriptGameplayQuickSlot sqs = Get(i);
            if (ScriptTouchPointer.IsAknowledged(sqs.gameObject))
            {
                return false;
            }
        }
        return true;
    }

    void Awake()
    {
        // Clearing here only works if every slot's Awake runs before any slot's Start.
        dicQuickslots.Clear();
    }

    public static ScriptGameplayQuickSlot Get(int index)
    {
        // Throws KeyNotFoundException for an index that is not registered.
        return dicQuickslots[index];
    }

    void Start()
    {
        index = ScriptGameplayQuickSlot.QuantityOfQuickSlots;
        // Throws if the next index is already taken.
        if (dicQuickslots.ContainsKey(index))
        {
            throw new System.Exception("Shouldnt be here twice");
        }
        dicQuickslots.Add(index, this);
    }

    void Update()
    {

    }
}

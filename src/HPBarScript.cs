/*
 * Scales a bar's x to the owner's current share of max HP each frame, relative to the bar's x
 * scale captured in Start as the full-health width.
 */
using UnityEngine;

public class HPBarScript : MonoBehaviour
{
    public PlayerScript owner;
    float hpBarSpriteMaxScale;
    public Transform goTransformRootBar;

    // Use this for initialization
    void Start()
    {
        hpBarSpriteMaxScale = goTransformRootBar.localScale.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (owner.IsInited == false)
            return;

        float targetCurrHP = owner.GetHP();
        float targetMaxHP = owner.GetMaxHP();
        // For example, 30 of 120 HP with a starting scale of 2 gives 0.25 × 2 = 0.5; y and z scale
        // are kept unchanged.
        float percentage = targetCurrHP / targetMaxHP;
        Vector3 vOriginalScale = goTransformRootBar.localScale;
        
        goTransformRootBar.localScale = new Vector3(percentage * hpBarSpriteMaxScale, vOriginalScale.y, vOriginalScale.z);
    }
}

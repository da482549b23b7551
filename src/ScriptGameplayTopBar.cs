/*
 * Scales a top-bar fill along x each frame to show the main player's HP, stamina or progress
 * toward the next level, depending on typeBar.
 */
using System;
using UnityEngine;

public class ScriptGameplayTopBar : MonoBehaviour
{
    public GameObject goRootBar;
    Transform transRootBar;
    public Type typeBar;

    void Start()
    {
        this.transRootBar = this.goRootBar.transform;
    }

    void Update()
    {
        this.UpdateBarValue();
    }

    void ChangeBarScale(float scale)
    {
        // The lower bound keeps the scale above zero even for an empty bar.
        scale = Mathf.Clamp(scale, 0.0001f, 1);
        this.transRootBar.localScale = new Vector3(scale, 1, 1);
    }

    void UpdateBarValue()
    {
        switch (this.typeBar)
        {
            case Type.HP:
                {
                    int hp = GameManagerScript._inst._MainPlayer.GetHP();
                    int maxHp = GameManagerScript._inst._MainPlayer.GetMaxHP();
                    // Divides as float, because integer division would give 0 until HP is full.
                    float parcHp = hp / (float)maxHp;
                    this.ChangeBarScale(parcHp);
                }
                break;
            case Type.Stamina:
                {
                    // Stamina is treated as out of a fixed 100.
                    int maxStamina = 100;
                    int stamina = GameManagerScript._inst._MainPlayer.stamina;
                    float parcStamina = stamina / (float)maxStamina;
                    this.ChangeBarScale(parcStamina);
                }
                break;
            case Type.Experience:
                {
                    int remaining, total;
                    GBalancingLibrary.GetNextLevelInfo(GameManagerScript._inst._MainPlayer.experience, out total, out remaining);
                    // The bar shows the part already earned. For example, total 200 with remaining
                    // 50 gives 1 - 0.25 = 0.75.
                    float parc = remaining / (float)total;
                    this.ChangeBarScale(1 - parc);
                }
                break;
        }



    }

    public enum Type
    {
        HP,
        Stamina,
        Experience
    }
}

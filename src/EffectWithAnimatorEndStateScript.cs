/*
 * A pooled effect that runs until its Animator's base layer reaches a state named End, then
 * recycles itself through GamePoolableManager. Init rearms it, and Start calls Init once.
 */
using UnityEngine;

public class EffectWithAnimatorEndStateScript : MonoBehaviour
{
    private Animator animator;
    private bool isInit;

    // Use this for initialization
    void Start()
    {
        Init();
    }

    public void Init()
    {
        isInit = true;
        if (animator == null) animator = GetComponent<Animator>();

        animator.enabled = true;
        animator.Rebind();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isInit) return;

        if (animator.GetCurrentAnimatorStateInfo(0).IsName("End"))
        {
            // Cleared first so that later frames do nothing until Init runs again.
            isInit = false;
            GamePoolableManager.Recycle(this.gameObject);
        }
    }
}

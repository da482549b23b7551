/*
 * A pooled timed effect: Init rebinds the Animator and starts a clock that Update advances each
 * frame, then returns the object to GamePoolableManager once secondsLifeSpan is passed.
 */
using UnityEngine;

public class EffectScript : MonoBehaviour
{

    private float secondsElapsed = 0.0f;
    public float secondsLifeSpan = 1.0f;
    public bool isAlive = false;
    private Animator animator;

    void Start()
    {
        
    }

    void Update()
    {
        if (!isAlive) return;

        // The comparison is strict, so with the default 1.0 lifespan recycling happens on the
        // first frame after more than one second has been counted.
        if (secondsElapsed > secondsLifeSpan)
        {
            GamePoolableManager.Recycle(this.gameObject);
            isAlive = false;
        }
        else
        {
            secondsElapsed += Time.deltaTime;
        }
    }

    public void Init()
    {
        if (animator == null) animator = GetComponent<Animator>();

        animator.Rebind();
        isAlive = true;
        secondsElapsed = 0;
    }
}

using UnityEngine;

public class CalacoAnimModuleScript : MonoBehaviour
{
    public EnemyScript enemyScript;
    public Animator animator; 
    public SpriteRenderer sr_1;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Clears every animation flag so a reused enemy starts idle.
    /// </summary>
    public void Init()
    {
        animator.SetBool("IsWalking", false);
        animator.SetBool("IsAttacking", false);
        animator.SetBool("IsTransforming", false);
    }
    
}

/*
 * A pooled bush that swaps from its unstepped to its stepped look, with a particle effect, the
 * first time a player enters its trigger. SpawnBush takes an instance from GamePoolableManager and
 * calls Init, which resets visuals, collider and state and places it on the tile grid.
 * OnTriggerEnter2D then calls StepOn at most once while the bush is unstepped.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ScriptBush : MonoBehaviour {

    public GameObject goBushUnstepped;
    public GameObject goBushStepped;
    public CircleCollider2D circleCollider2D;
    public GameObject goVFXParticleEffectStepOn;
    State state;

    // Update is called once per frame
    void Update() {



    }
    /// <summary>
    /// Init undoes everything StepOn changes, so a reused instance always starts unstepped, with
    /// its collider on and the effect hidden.
    /// </summary>
    public void Init(int vPosX, int vPosY) {
        goBushUnstepped.SetActive(true);
        goBushStepped.SetActive(false);
        state = State.Unstepped;
        circleCollider2D.enabled = true;
        Vector2 pixelPosResult = TileManagerScript.ConvertVirtualPosToWorldSpace(vPosX, vPosY);
        transform.position = new Vector3(pixelPosResult.x, pixelPosResult.y, -4);
        goVFXParticleEffectStepOn.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (state==State.Unstepped) {
            // Only colliders that carry a PlayerScript count; any other object passes through
            // without effect.
            PlayerScript p = other.GetComponent<PlayerScript>();
            if (p != null) {
                StepOn();
            }
        }
        
    }

    public void StepOn() {
        // Turning the collider off stops further trigger calls, and the Stepped state also blocks
        // a repeat.
        circleCollider2D.enabled = false;
        goBushUnstepped.SetActive(false);
        goBushStepped.SetActive(true);
        goVFXParticleEffectStepOn.SetActive(true);
        state = State.Stepped;
    }


    public static ScriptBush SpawnBush(int vPosX, int vPosY) {
        GameObject goNewBush = GamePoolableManager.GetPrefabInst(GamePoolableObjects.Bush);
        ScriptBush newBush = goNewBush.GetComponent<ScriptBush>();
        newBush.Init(vPosX, vPosY);
        return newBush;
    }

    enum State {
        Unstepped,
        Stepped
    }
}

/*
 * A pooled body part with helmet and face sprites that is pushed by a random force with a random
 * tilt, fades out, and returns to the pool. Init sets both timers, loads the blood sprite variants
 * and pushes the Rigidbody2D. Update recycles the object once timerDuration fires, and after
 * timerStartDissapear fires it lowers both sprites' alpha from 1 toward 0 over the remaining time.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class ScriptDeadPartNew : MonoBehaviour {

    public SpriteRenderer sr_Helmet;
    public SpriteRenderer sr_Face;
    public Rigidbody2D rb;

    float secsDuration;
    float secsToStartDissapearing;

    Timer timerDuration = new Timer();
    Timer timerStartDissapear = new Timer();
    Timer timerDissapear = new Timer();
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

        if (timerDuration.Update()) {
            GamePoolableManager.Recycle(gameObject);
            return;
        }
        else {
            // While waiting, the frame on which the start timer fires only resets timerDissapear;
            // fading begins on the next frame.
            if (timerStartDissapear.hasTickedOnce == false) {
                if (timerStartDissapear.Update()) {
                    //Reset timerdissapear, should start dissapearing
                    timerDissapear.Reset(secsDuration - secsToStartDissapearing);
                }
            }
            else {
                timerDissapear.Update();
                float parcentDissapeared = timerDissapear.ParcentComplete;
                float alpha = 1 - parcentDissapeared;
                sr_Face.color = new Color(sr_Face.color.r, sr_Face.color.g, sr_Face.color.b, alpha);
                sr_Helmet.color = new Color(sr_Helmet.color.r, sr_Helmet.color.g, sr_Helmet.color.b, alpha);
            }

        }


    }

    public void Init(string helmet_spr_texture_name, string helmet_spr_sprite_name, string face_spr_texture_name, string face_spr_sprite_name,float timeDuration, float secsToStartDissapearing) {
        this.secsDuration = timeDuration;
        this.secsToStartDissapearing = secsToStartDissapearing;
        timerDuration.Reset(timeDuration);
        timerStartDissapear.Reset(secsToStartDissapearing);

        // The texture name gets "_blood" and the sprite name "blood" with no underscore.
        sr_Helmet.sprite = TextureHelper.GetSprite(helmet_spr_texture_name + "_blood", helmet_spr_sprite_name + "blood");
        sr_Face.sprite = TextureHelper.GetSprite(face_spr_texture_name + "_blood", face_spr_sprite_name + "blood");
        sr_Face.color = new Color(1, 1, 1, 1);
        sr_Helmet.color = new Color(1, 1, 1, 1);

        //random rotation part
        float z = UnityEngine.Random.Range(0, 100 + 1) - 50;
        // Random.Range on ints excludes the maximum, so z runs from -50 to 50 degrees, and both
        // sprites share the same tilt.
        sr_Face.transform.localEulerAngles = new Vector3(0, 0, z);
        sr_Helmet.transform.localEulerAngles = new Vector3(0, 0, z);

        // Each axis takes a magnitude from GetRandomizedValueFromMinToMax(300, 1000) and a sign
        // from its own RandResult(50) call.
        Vector2 forceToApply = new Vector2(RandomHelper.GetRandomizedValueFromMinToMax(300f, 1000f) * (RandomHelper.RandResult(50) ? 1 : -1), RandomHelper.GetRandomizedValueFromMinToMax(300f, 1000f) * (RandomHelper.RandResult(50) ? 1 : -1));
        rb.AddForce(forceToApply);


    }
}

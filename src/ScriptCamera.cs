/*
 * Follows the player whose turn it is, or a chosen target, with an optional random shake, and fits
 * Camera.main's viewport to a fixed aspect ratio. Start sets the viewport rect once from
 * ScreenManager's target ratio. Each LateUpdate, once the main player is inited and the turn list
 * has a player, it advances the shake timers, then adds the shake and adjustment offsets to the
 * followed position and steps toward it with ApproachPos. Shake, StopShake and PlayLevelUpEffect
 * are static and act through _inst, the last constructed instance.
 */
using System;
using UnityEngine;

public class ScriptCamera : MonoBehaviour {

    public static ScriptCamera _inst;
    public GameObject goLevelUpEffect;

    public AudioClip audioLevelUp;

    Timer timerShake = new Timer();
    Timer timerShakeInterval = new Timer();

    bool shakeEnabled;
    float shakeOffsetVal;
    public Vector3 offsetCameraForShake = new Vector3();
    public Vector3 offsetCameraForAdjustments;


    public ScriptCamera() {
        _inst = this;
    }


    // Use this for initialization
    void Start () {
        // Example: with a target ratio of 1.5 and a window ratio of 1.2, scaleheight is 0.8, so
        // the rect is full width, 0.8 high, at y 0.1; a window ratio of 2.0 gives scaleheight
        // 1.333, so width 0.75 at x 0.125.
        float targetaspect = ScreenManager.SCREEN_ASPECT_RATIO_X / ScreenManager.SCREEN_ASPECT_RATIO_Y;
        // determine the game window's current aspect ratio
        float windowaspect = (float)Screen.width / (float)Screen.height;
        // current viewport height should be scaled by this amount
        float scaleheight = windowaspect / targetaspect;
        // obtain camera component so we can modify its viewport
        Camera camera = Camera.main;
        // if scaled height is less than current height, add letterbox
        if (scaleheight < 1.0f) {
            Rect rect = camera.rect;
            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            rect.y = (1.0f - scaleheight) / 2.0f;
            camera.rect = rect;
        }
        else // add pillarbox
        {
            float scalewidth = 1.0f / scaleheight;
            Rect rect = camera.rect;
            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;
            camera.rect = rect;
        }

    }

    /// <summary>
    /// updatePosToMainPlayer wins over updatePostoTarget; with both false the camera holds still.
    /// It follows TurnsManagerScript.GetInTurnPlayer, which is not always the main player.
    /// </summary>
    public static bool updatePosToMainPlayer = true;
    public static bool updatePostoTarget;
    public static PlayerScript updatePostoTarget_Target;

    // Update is called once per frame
    void LateUpdate() {
        // Skips the whole frame, shake timers included, until the main player is inited and the
        // turn list holds at least one player for the follow code to read.
        if (!GameManagerScript._inst._MainPlayer.IsInited || TurnsManagerScript.listPlayerPoolTurns.Count==0) {
            return;
        }
        if (shakeEnabled) {
            // When the total shake timer fires the offset is cleared; otherwise a new offset is
            // chosen only when the interval timer fires and is held in between.
            if (timerShake.Update()) {
                shakeEnabled = false;
                offsetCameraForShake = new Vector3();
            }
            else if (timerShakeInterval.Update()) {
                // Per axis, on its own: if the first RandResult(50) is true the offset is
                // +shakeOffsetVal, else a second call picks -shakeOffsetVal, else 0.
                offsetCameraForShake = new Vector3(RandomHelper.RandResult(50)?shakeOffsetVal:RandomHelper.RandResult(50)?-shakeOffsetVal:0, RandomHelper.RandResult(50) ? shakeOffsetVal : RandomHelper.RandResult(50) ? -shakeOffsetVal : 0, 0);
            }
        }

        if (updatePosToMainPlayer) {
            Vector3 v3Pos = TurnsManagerScript.GetInTurnPlayer().transform.position;

            float destPosX = v3Pos.x + offsetCameraForShake.x + offsetCameraForAdjustments.x;
            float destPosY = v3Pos.y + offsetCameraForShake.y + offsetCameraForAdjustments.y;
            ApproachPos(destPosX, destPosY);
        }
        else if (updatePostoTarget) {
            float destPosX = updatePostoTarget_Target.transform.position.x + offsetCameraForShake.x + offsetCameraForAdjustments.x;
            float destPosY = updatePostoTarget_Target.transform.position.y + offsetCameraForShake.y + offsetCameraForAdjustments.y;
            ApproachPos(destPosX, destPosY);

        }
    }

    /// <summary>
    /// Restarts both timers even during a running shake, so a new call replaces the earlier
    /// duration, interval and strength.
    /// </summary>
    public static void Shake(float secondsToShake, float intervalShakeSeconds, float shakeOffsetVal) {
        _inst.shakeOffsetVal = shakeOffsetVal;
        _inst.timerShake.Reset(secondsToShake);
        _inst.timerShakeInterval.Reset(intervalShakeSeconds);
        _inst.shakeEnabled = true;
    }

    public static void PlayLevelUpEffect() {
        // Turning the effect off then on re-enables it even when it is still active from an
        // earlier level up.
        _inst.goLevelUpEffect.SetActive(false);
        _inst.goLevelUpEffect.SetActive(true);
        SoundPlayerScript.Spawn_SoundPlayer_AsSFX(_inst.audioLevelUp, GameManagerScript._inst._MainPlayer.transform.position);
    }

    /// <summary>
    /// Clears offsetCameraForShake too, so no shake offset stays in the destination.
    /// </summary>
    public static void StopShake() {
        _inst.shakeEnabled = false;
        _inst.offsetCameraForShake = new Vector3();

    }

    /// <summary>
    /// Moves by a fixed, time-scaled step toward the destination and never changes z. Example: if
    /// ConvertToTimedValue gives 0.5 for the speed and 1.0 for twice it, a target 3 units away is
    /// approached by 0.5 along the direction, while one 0.9 units away is reached exactly, which
    /// avoids stepping past it and back.
    /// </summary>
    void ApproachPos(float destPosX, float destPosY) {
        float xNow = transform.position.x;
        float yNow = transform.position.y;

        Vector2 posNow = new Vector2(xNow, yNow);
        Vector2 posDest = new Vector2(destPosX, destPosY);

        float distance = Vector2.Distance(posNow, posDest);
        float speed = GBalancingLibrary.CAMERA_FOLLOWUPDATETO_SPEED_PER_FRAME;

        if (Mathf.Abs(distance) <= TimeHelper.ConvertToTimedValue(speed * 2)) {
            //Its so near that speed might cause a shaking of overtake, should just lockit
            transform.position = new Vector3(destPosX,destPosY,transform.position.z);
        }
        else {
            //Is far, move towards the destination at a constant speed
            Vector2 v = posDest-posNow;
            v.Normalize();
            v *= TimeHelper.ConvertToTimedValue(speed);
            transform.position = new Vector3(transform.position.x+v.x, transform.position.y + v.y, transform.position.z);

        }


    }

}

/*
 * Controls the main camera's orthographic zoom, the shadow overlay's opacity and a fading damage
 * overlay. Zoom is given in tiles across: a visible range r gives an orthographic size of r / 8 ×
 * 1.5. Every size change rescales the camera's "Root GUI" child by the ratio of that size to 1.5
 * and asks GameManagerScript to refresh shadows. Each LateUpdate either snaps the camera to
 * qtyTilesForCameraWidthForZoom tiles or steps it toward targetOrthoSize, which the Smooth setters
 * only record. The static methods reach instance fields through _inst, which the constructor
 * assigns, so a ScreenManager must exist before they are called.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    
    public static bool doHardSmoothZoom = false;
    public SpriteRenderer srOverlay_RadDamage;
    float originalAlpha_OverlayRadDamage;
    public static List<PlayerScript> listEnemiesInScreen = new List<PlayerScript>();
    public const bool ENABLE_POTRAIT = true;
    public SpriteRenderer shadowOverlay;
    private const float CAMERA_ZOOM_SPEED_FOR_SMOOTH_RANGE_ZOOM = 0.02f;
    public const float SCREEN_ASPECT_RATIO_X = 9;
    public const float SCREEN_ASPECT_RATIO_Y = 16f;
    public const float OVERLAY_RATIO_X_WHEN_LANDSCAPE = 0.5813923f;
    public const int QTY_EXTRA_TILES_FOR_SHADOWS_X = 2;
    public const int QTY_EXTRA_TILES_FOR_SHADOWS_Y = 2;
    public float originalCameraSize;
    /// <summary>
    /// Size 1.5 pairs with 8 by 12 tiles and a GUI scale of 1.797 by 1.998. The methods below scale
    /// all of these by orthographicSize / 1.5.
    /// </summary>
    public const float orthographicCameraBaseSize = 1.5f;
    public const float orthographicCameraBaseGUIScale_X = 1.797f;
    public const float orthographicCameraBaseGUIScale_Y = 1.998f;
    public const int MIN_VIS_RANGE = 4;
    public const int orthographicCameraBaseScreenTilesWidth = 8;
    public const int orthographicCameraBaseScreenTilesHeight = 12;
    public static int qtyTilesForCameraWidthForZoom = 6;
    public const float ORTHOZOOM_NEAR = 0.75f;
    public const float ORTHOZOOM_FAR = 1.5f;
    private GameObject rootGUI;
    public static ScreenManager _inst;
    private Timer timerOverlayRadDamage = new Timer();
    public ScreenManager()
    {
        _inst = this;
    }
    /// <summary>
    /// Gives the current zoom relative to the base: size 1.125 gives 0.75, and size 3 gives 2.
    /// </summary>
    public static float GetScreenParcBaseVsReal()
    {
        return cam.orthographicSize / orthographicCameraBaseSize;
    }
    /// <summary>
    /// Rounds up, so a ratio of 0.75 gives ceil(8 × 0.75) = 6 tiles across and, in the height
    /// version below, ceil(12 × 0.75) = 9.
    /// </summary>
    static int CaclularCantidadDeTilesVisiblesEnWidthPantallaReal()
    {
        float ratio = GetScreenParcBaseVsReal();
        return (int)Mathf.Ceil(orthographicCameraBaseScreenTilesWidth * ratio);
    }
    static int CaclularCantidadDeTilesVisiblesEnHeightPantallaReal()
    {
        float ratio = GetScreenParcBaseVsReal();
        return (int)Mathf.Ceil(orthographicCameraBaseScreenTilesHeight * ratio);
    }
    private float minCamSize = 0.867f;
    public float orthoZoomSpeed = 5e-05f;
    public float perspectiveZoomSpeed = 0.5f;

    public static int SCREEN_TILES_WIDTH
    {
        get
        {
            return 11;
        }
    }
    public static int SCREEN_TILES_HEIGHT
    {
        get
        {
            return 15;
        }
    }
    /// <summary>
    /// The half extents are (11 − 1) / 2 = 5 and (15 − 1) / 2 = 7. Only the upper bound is
    /// compared, so distances of 5 and 7 are in range and 6 across is not.
    /// </summary>
    public static bool IsInScreenRange(int distTilesX, int distTilesY)
    {
        int halfWidth = (SCREEN_TILES_WIDTH - 1) / 2;
        int halfHeight = (SCREEN_TILES_HEIGHT - 1) / 2;

        return distTilesX <= halfWidth && distTilesY <= halfHeight;
    }
    public static void SetShadowOverlayOpacity(float opacity)
    {
        // Color is a struct, so the whole value is rebuilt and reassigned to change alpha while
        // keeping r, g and b.
        _inst.shadowOverlay.color = new Color()
        {
            r = _inst.shadowOverlay.color.r,
            g = _inst.shadowOverlay.color.g,
            b = _inst.shadowOverlay.color.b,
            a = opacity
        };
    }
    public static void SmoothUpdateShadowOverlayOpacity(float opacity)
    {
        // In a full-light theme the overlay is cleared at once, with no gradual step.
        if (TileScript.GetThemeConfiguration(TileScript.themeToLoad).enableFullLight)
        {
            _inst.shadowOverlay.color = new Color()
            {
                r = _inst.shadowOverlay.color.r,
                g = _inst.shadowOverlay.color.g,
                b = _inst.shadowOverlay.color.b,
                a = 0
            };
            return;
        }
        // The target is capped at 0.6, and each call moves alpha by at most the timed step from
        // TimeHelper. With a step of 0.02, alpha starting at 0.8352941 reaches 0.6 after 12 calls.
        opacity = Mathf.Clamp(opacity, 0f, 0.6f);
        float diffToTarget = opacity - _inst.shadowOverlay.color.a;
        float maxSpeed = TimeHelper.ConvertToTimedValue(CAMERA_ZOOM_SPEED_FOR_SMOOTH_RANGE_ZOOM);
        diffToTarget = Mathf.Clamp(diffToTarget, -maxSpeed, maxSpeed);
        float finalTarget = _inst.shadowOverlay.color.a + diffToTarget;
        finalTarget = Mathf.Clamp(finalTarget, 0f, 1f);
        // Writes only when the value changes, so the color is left alone once the target is
        // reached.
        if (_inst.shadowOverlay.color.a != finalTarget)
        {
            _inst.shadowOverlay.color = new Color()
            {
                r = _inst.shadowOverlay.color.r,
                g = _inst.shadowOverlay.color.g,
                b = _inst.shadowOverlay.color.b,
                a = finalTarget
            };
        }
    }

    void Start()
    {
        SetShadowOverlayOpacity(0.8352941f);
        // Records the damage overlay's authored alpha, which the fade and the restart use as the
        // full value. The object is activated but its renderer is disabled, so the overlay stays
        // hidden until StartRadDamageOverlay.
        this.originalAlpha_OverlayRadDamage = srOverlay_RadDamage.color.a;
        srOverlay_RadDamage.gameObject.SetActive(true);
        srOverlay_RadDamage.enabled = false;
    }
    private void Awake()
    {
        // Awake runs before Start, so rootGUI is set before the first LateUpdate rescales it.
        originalCameraSize = cam.orthographicSize;
        rootGUI = cam.transform.Find("Root GUI").gameObject;
    }
    public static void AddToOrthoCamera(float val)
    {
        cam.orthographicSize += val;
        float ratio = GetScreenParcBaseVsReal();
        _inst.rootGUI.transform.localScale = new Vector3(ScreenManager.orthographicCameraBaseGUIScale_X * ratio, ScreenManager.orthographicCameraBaseGUIScale_Y * ratio, _inst.rootGUI.transform.localScale.z);

    }
    public static void SetOrthoCamera(float val)
    {
        // A negative size is ignored. A size of 0 is applied but leaves the GUI scale untouched,
        // because the ratio is then 0.
        if (val < 0)
        {
            return;
        }
        cam.orthographicSize = val;
        float ratio = GetScreenParcBaseVsReal();

        if (ratio > 0)
        {
            _inst.rootGUI.transform.localScale = new Vector3(ScreenManager.orthographicCameraBaseGUIScale_X * ratio, ScreenManager.orthographicCameraBaseGUIScale_Y * ratio, _inst.rootGUI.transform.localScale.z);
        }
        GameManagerScript._inst.RefreshShadows();
    }
    private static int visibleRangeScheduled;
    private static float targetOrthoSize;
    private static Camera _cam;
    /// <summary>
    /// Caches Camera.main on first use and fetches it again after the cached camera is destroyed,
    /// because Unity's null comparison treats a destroyed camera as null.
    /// </summary>
    private static Camera cam
    {
        get
        {
            if(_cam == null)
            {
                _cam = Camera.main;
            }
            return _cam;
        }
    }
    public static void ScheduleOrthoCameraInTilesRangeChange(int visibleRange)
    {
        visibleRangeScheduled = visibleRange;
    }
    void LateUpdate()
    {
        // While Standby and not slaying a target, the camera is set to
        // qtyTilesForCameraWidthForZoom tiles every frame, and 6 tiles gives size 1.125. The
        // smoothed target only takes effect during SlayTarget.
        if (ScriptFATSGUI._inst.zoomState == ScriptFATSGUI.ZoomState.Standby)
        {
            if(GameManagerScript._inst._MainPlayer.IsActionOnGoing()
                && GameManagerScript._inst._MainPlayer.GetActionNameOnGoing() == ActionName.SlayTarget)
            {
                CheckIfTargetCameraSmoothExistsAndDo();
            }
            else
            {
                SetOrthoCameraInTilesRange(qtyTilesForCameraWidthForZoom);
            }
        }
        else
        {
            CheckIfTargetCameraSmoothExistsAndDo();
        }

    }

    public static void SetOrthoCameraInTilesRange(int visibleRange)
    {
        // Example: range 6 gives 6 / 8 × 1.5 = 1.125, a ratio of 0.75 and a GUI scale of 1.34775
        // by 1.4985. MIN_VIS_RANGE 4 gives size 0.75.
        float ratioForOrtho = ((float)visibleRange / (float)orthographicCameraBaseScreenTilesWidth);
        float orthoCamSize = ratioForOrtho * orthographicCameraBaseSize;
        cam.orthographicSize = orthoCamSize;
        float ratio = GetScreenParcBaseVsReal();
        
        // The clamp keeps the GUI scale between 0.0001 and 1000, even for a zero or extreme range.
        _inst.rootGUI.transform.localScale = new Vector3(
            Mathf.Clamp(ScreenManager.orthographicCameraBaseGUIScale_X * ratio, 0.0001f, 1000f)
            , Mathf.Clamp(ScreenManager.orthographicCameraBaseGUIScale_Y * ratio, 0.0001f, 1000f)
            , _inst.rootGUI.transform.localScale.z);
        GameManagerScript._inst.RefreshShadows();
    }

    public static void SetOrthoCameraInTilesRangeSmooth(int visibleRange)
    {
        float ratioForOrtho = ((float)visibleRange / (float)orthographicCameraBaseScreenTilesWidth);
        float orthoCamSize = ratioForOrtho * orthographicCameraBaseSize;
        // Only records the target; LateUpdate moves the camera toward it.
        targetOrthoSize = orthoCamSize;
        
    }
    public static void SetOrthoCameraInOrthoSizeRangeSmooth(float sizeTarget)
    {
        targetOrthoSize = sizeTarget;
    }

    
    private static void CheckIfTargetCameraSmoothExistsAndDo()
    {
        float diffToTarget = targetOrthoSize - cam.orthographicSize;
        float maxSpeed = TimeHelper.ConvertToTimedValue(CAMERA_ZOOM_SPEED_FOR_SMOOTH_RANGE_ZOOM);
        if(ScriptFATSGUI._inst.zoomState == ScriptFATSGUI.ZoomState.Standby)
        {
            // Does nothing once the camera is within twice the untripled step of the target, so
            // the final size can differ from the target by up to that much. With a step of 0.02,
            // going from 1.125 to 0.75 moves 0.02 per frame until the gap is 0.04 or less.
            if (Mathf.Abs(diffToTarget) > maxSpeed * 2)
            {
                if (doHardSmoothZoom)
                {
                    maxSpeed *= 3;
                }
                cam.orthographicSize += Mathf.Clamp(diffToTarget, -maxSpeed, maxSpeed);
            
                float ratio = GetScreenParcBaseVsReal();
                _inst.rootGUI.transform.localScale = new Vector3(
                    Mathf.Clamp(ScreenManager.orthographicCameraBaseGUIScale_X * ratio, 0.0001f, 1000f)
                    , Mathf.Clamp(ScreenManager.orthographicCameraBaseGUIScale_Y * ratio, 0.0001f, 1000f)
                    , _inst.rootGUI.transform.localScale.z);
                GameManagerScript._inst.RefreshShadows();
            }
        }
       

    }
    void Update()
    {
        // Alpha follows the original alpha × (1 − ParcentComplete), so an original of 0.5 at 40%
        // complete shows 0.3. The renderer is disabled only on a frame where hasTickedOnce is
        // false and Update() returns true.
        if (timerOverlayRadDamage.hasTickedOnce || !timerOverlayRadDamage.Update())
        {
            srOverlay_RadDamage.color = new Color(srOverlay_RadDamage.color.r, srOverlay_RadDamage.color.g, srOverlay_RadDamage.color.b, originalAlpha_OverlayRadDamage * (1 - this.timerOverlayRadDamage.ParcentComplete));
        }
        else if (this.srOverlay_RadDamage.enabled)
        {
            this.srOverlay_RadDamage.enabled = false;
        }
    }
    public void StartRadDamageOverlay()
    {
        // Restarts the timer and restores full alpha, so a repeat hit starts the fade over. The
        // camera snaps to MIN_VIS_RANGE tiles, which is orthographic size 0.75.
        timerOverlayRadDamage.Reset(1);
        if (!srOverlay_RadDamage.enabled)
        {
            srOverlay_RadDamage.enabled = true;
        }
        srOverlay_RadDamage.color = new Color(srOverlay_RadDamage.color.r, srOverlay_RadDamage.color.g, srOverlay_RadDamage.color.b, originalAlpha_OverlayRadDamage);
        SetOrthoCameraInTilesRange(MIN_VIS_RANGE);
    }
}

/*
 * Moves the camera toward a target while fading in an overlay, dimming shadows and zooming the
 * orthographic camera in; StartFATS begins this and Finish restores the default camera. LateUpdate
 * calls ApproachNextWaypoint every frame while zooming or zoomed in. Once the camera is close
 * enough, it snaps onto the target, fixes the zoom at 0.21, shows the buttons and hands following
 * over to ScriptCamera.
 */
using UnityEngine;

public class ScriptFATSGUI : MonoBehaviour 
{
    public enum ZoomState {Standby, ZoomingIn, ZoomedIn}
    public GameObject rootButtons;
    public GameObject goOverlay;
    public PlayerScript target;
    public ZoomState zoomState;
    const float ZOOMIN_SPEED = 0.0075600003f;
    /// <summary>
    /// The final orthographic size is 1.5 times this, 0.21, and Finish returns to 1.5.
    /// </summary>
    const float MULTIPLIER_FORORTHO_MAX_ZOOM = 0.14f;

    float startZoomOrthoVal;
    public float offsetYForCameraZoom;

    // Use this for initialization
    void Start () 
    {
        // srOverlay and its original colour are cached here; StartFATS uses them, so Start must
        // have run first.
        if (this.srOverlay == null)
        {
            srOverlay = goOverlay.GetComponent<SpriteRenderer>();
            overlayOriginalColor = srOverlay.color;
        }
	}

    SpriteRenderer srOverlay;
    Color overlayOriginalColor;
    public static ScriptFATSGUI _inst;
    public ScriptFATSGUI()
    {
        _inst = this;
    }

    // Update is called once per frame
    void LateUpdate () 
    {
        switch (zoomState)
        {
            case ZoomState.Standby:
                break;

            case ZoomState.ZoomingIn:
                ApproachNextWaypoint();
                break;

            case ZoomState.ZoomedIn:
                ApproachNextWaypoint();
                break;

            default:
                break;
        }
    }

    public void Finish()
    {
        ScreenManager.SetOrthoCamera(1.5f);

        zoomState = ZoomState.Standby;
        this.target = null;

        goOverlay.SetActive(( false));

        rootButtons.SetActive(( false));

        ScriptCamera.updatePosToMainPlayer = true;
        ScriptCamera.updatePostoTarget = false;
        ScriptCamera.updatePostoTarget_Target = null;

        GameManagerScript.ENABLE_CAMERA_SMOOTH_ZOOM_BASED_ON_CURRENT_ZONE = true;
    }

    public void StartFATS(PlayerScript target)
    {
        // Zone-based zoom and player following are switched off so they do not override this
        // sequence until Finish turns them back on.
        GameManagerScript.ENABLE_CAMERA_SMOOTH_ZOOM_BASED_ON_CURRENT_ZONE = false;

        this.zoomState = ZoomState.ZoomingIn;
        ScriptCamera.updatePosToMainPlayer = false;
        this.target = target;
        this.srOverlay.color = new Color(this.overlayOriginalColor.r, this.overlayOriginalColor.g, this.overlayOriginalColor.b, 0);

        goOverlay.SetActive(( true));

        startZoomOrthoVal = UnityEngine.Camera.main.orthographicSize;
    }

    void ApproachNextWaypoint()
    {
        Transform tCam = Camera.main.transform;

        Vector2 posC = tCam.position;

        Vector2 posT = target.transform.position;

        float distBetweenTargetPos = Vector2.Distance(posC, posT);
        float distAbsolut = Mathf.Abs(distBetweenTargetPos);
        // stepsLeft is the number of steps left until arrival; alpha and zoom each close the
        // remaining gap by 1/stepsLeft so all three finish together.
        float stepsLeft = distAbsolut / TimeHelper.ConvertToTimedValue(ZOOMIN_SPEED);
        float remainingAlpha = 1.0f - this.srOverlay.color.a;
        float deltaAlpha = (remainingAlpha / stepsLeft);

        float remainingZoom = 1.5f * MULTIPLIER_FORORTHO_MAX_ZOOM - Camera.main.orthographicSize;
        float deltaZoom = (remainingZoom / stepsLeft);
        // Zoom is stepped more sharply than alpha: deltaZoom / (stepsLeft / 3) * 7 equals 21 *
        // remainingZoom / stepsLeft squared. From size 1.5 with 10 steps left, remainingZoom is
        // -1.29, deltaZoom is -0.129 and the step is -0.271 before time scaling.
        float deltaZoomModified = TimeHelper.ConvertToTimedValue(deltaZoom / (stepsLeft / 3) * 7);
        float futureZoom = deltaZoomModified + Camera.main.orthographicSize;

        this.srOverlay.color = new Color(this.overlayOriginalColor.r, this.overlayOriginalColor.g, this.overlayOriginalColor.b, deltaAlpha + this.srOverlay.color.a);
        ScreenManager.SetOrthoCamera(futureZoom);
        // Shadows fade out as the overlay fades in, so during the approach their opacities add up
        // to 1.
        GameManagerScript.shadowsOpacity = 1.0f - this.srOverlay.color.a;

        // The arrival threshold is three times ZOOMIN_SPEED, larger than one frame's move, so the
        // camera snaps onto the target rather than passing it.
        if (Mathf.Abs(distBetweenTargetPos) <= TimeHelper.ConvertToTimedValue(0.022680001f))
        {
            tCam.position = new Vector3(target.transform.position.x, target.transform.position.y, tCam.position.z);
            this.srOverlay.color = new Color(this.overlayOriginalColor.r, this.overlayOriginalColor.g, this.overlayOriginalColor.b, 1);
            GameManagerScript.shadowsOpacity = 0.0f;

            rootButtons.SetActive(( true));

            ScreenManager.SetOrthoCamera(1.5f * MULTIPLIER_FORORTHO_MAX_ZOOM);
            this.zoomState = ZoomState.ZoomedIn;

            // From here ScriptCamera follows the target itself; in ZoomedIn this branch reapplies
            // these settings each frame the camera stays within the threshold.
            ScriptCamera._inst.offsetCameraForAdjustments = new Vector3(0.0f, 0.0f, offsetYForCameraZoom);
            ScriptCamera.updatePostoTarget = true;
            ScriptCamera.updatePostoTarget_Target = target;
        }
        else
        {
            Vector2 directionNormal = posT - posC;
            directionNormal.Normalize();
            directionNormal *= TimeHelper.ConvertToTimedValue(ZOOMIN_SPEED);
            tCam.position += new Vector3(directionNormal.x, directionNormal.y, 0.0f);
            tCam.position += new Vector3(directionNormal.x, directionNormal.y, 0.0f);
        }
    }
}

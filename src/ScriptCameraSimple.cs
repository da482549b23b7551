using UnityEngine;

/// <summary>
/// Fixes local Y to its value at Start and sets the same 9:16 letterbox or pillarbox as
/// ScriptCamera.
/// </summary>
public class ScriptCameraSimple : MonoBehaviour {

    static ScriptCameraSimple _inst;
    public ScriptCameraSimple() {
        _inst = this;
    }
    private float originalPositionY;
    public bool freezeOriginalLocalPositionY = true;


    // Use this for initialization
    void Start () {

        // With freezing off, originalPositionY stays 0, so LateUpdate pins local Y to 0.
        if (freezeOriginalLocalPositionY) {
            originalPositionY = transform.localPosition.y;
        }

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
	
	// Update is called once per frame
	void LateUpdate () {
        // LateUpdate runs after other updates, so any Y change they make this frame is undone.
        transform.localPosition = new Vector3(transform.localPosition.x,originalPositionY,transform.localPosition.z);
	}
}

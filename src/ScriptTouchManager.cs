/*
 * Polls the left mouse button every frame, records the pointer's screen position and its offset
 * from where the press began, and finds ScriptTouchable components under it on the "Touchable"
 * layer by a 2D point overlap, a 3D raycast, or both. Each hit goes to ProcessTouchable, which
 * raises OnClic on first contact and OnDragging on later frames once the drag passes the
 * touchable's thresholds, keeping touched objects in a static list. On the first frame without a
 * press, every listed touchable gets OnDrop and ClearFlags and the list is emptied. Touch state is
 * static, so other code reads it through IsTouching, TouchDelta and QtyOfActiveTouchables.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScriptTouchManager : MonoBehaviour {

	private bool mouseIsDown = false;

	/// <summary>
	/// True only during frames in which the button is held, since Update resets it first.
	/// </summary>
	private static bool wasThereATouch = false;
	public static ScriptTouchManager _inst;

	public bool enable2DCheck;
	public bool enable3DCheck;

	public float raycast3DLength = 1000000f;
	public bool enable3DRayCastDebug;
	/// <summary>
	/// RaycastNonAlloc writes at most 30 hits into this reused buffer; any further hits in a frame
	/// are not reported.
	/// </summary>
	private RaycastHit[] arrUtilityRaycastHit = new RaycastHit[30];

	void Start () {
		
	}

	/// <summary>
	/// The list is static and so outlives any one instance; clearing it here drops touchables left
	/// by a previous instance.
	/// </summary>
	void Awake() {
		listCurrentTouchables.Clear();
	}

	void Update() {

		// Position and delta are zeroed each frame, so readers see zeros on frames without a
		// press.
		wasThereATouch = false;
		touchPosX = 0;
		touchPosY = 0;
		touchPosZ = 0;

		touchDeltaX = 0;
		touchDeltaY = 0;
		touchDeltaZ = 0;

		//MOUSE
		mouseIsDown = false;

		if(Input.GetMouseButton(0)) {
			mouseIsDown = true;

			//Save touchpos
			Vector3 mouseVectorPos = Input.mousePosition;
			wasThereATouch = true;
			touchPosX = mouseVectorPos.x;
			touchPosY = mouseVectorPos.y;
			touchPosZ = mouseVectorPos.z;

			// First frame of a press: store the origin that later deltas are measured from, so the
			// delta starts at zero.
			if(!isClicking) {
				isClicking = true;

				touchDeltaX = 0;
				touchDeltaY = 0;
				touchDeltaZ = 0;

				initialMouseClicX = touchPosX;
				initialMouseClicY = touchPosY;
				initialMouseClicZ = touchPosZ;
			}
			//Update touch delta
			else {
				// Example: a press starting at (100,200) and now at (160,180) gives a delta of
				// (60,-20).
				touchDeltaX = touchPosX - initialMouseClicX;
				touchDeltaY = touchPosY - initialMouseClicY;
				touchDeltaZ = touchPosZ - initialMouseClicZ;
			}
		}
		else {
			// Releasing resets the flag, so the next press records a fresh origin.
			isClicking = false;
		}

		if(wasThereATouch) {
			// Mask with only the Touchable layer's bit set, used by both the 2D and the 3D query.
			int layerTouchable = 1 << LayerMask.NameToLayer("Touchable");

			Vector3 touchPosScreenVector = new Vector3(touchPosX, touchPosY, touchPosZ);
			Vector3 touchPosWorldVector = Camera.main.ScreenToWorldPoint(touchPosScreenVector);

			//Check for Touchables with 2d
			if(enable2DCheck) {
				// Returns every collider at the point, so overlapping touchables are all processed
				// in the same frame.
				Collider2D[] hitColliders = Physics2D.OverlapPointAll(touchPosWorldVector, layerTouchable);

				foreach (Collider2D col2d in hitColliders) {
					if(col2d != null && (col2d.gameObject != null)) {
						ScriptTouchable scriptTouchableHitted = col2d.gameObject.GetComponent<ScriptTouchable>();
						if(scriptTouchableHitted != null) {
							ProcessTouchable(scriptTouchableHitted, touchPosScreenVector);
						}
					}
				}
			}

			//3d - Ray
			if(enable3DCheck) {
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

				if(enable3DRayCastDebug) {
					Debug.DrawLine(ray.origin, ray.origin + (ray.direction * raycast3DLength), Color.red, 10000);
				}

				// A touchable found by both the 2D and 3D checks in one frame is processed twice,
				// the second call taking the dragging branch.
				int qtyOfRaycastHitted = Physics.RaycastNonAlloc(ray, arrUtilityRaycastHit,
					raycast3DLength, layerTouchable);

				if (qtyOfRaycastHitted > 0) {
					//Check all hits
					for(int i = 0; i < qtyOfRaycastHitted; ++i) {
						RaycastHit raycastHit = arrUtilityRaycastHit[i];

						//Check for scripts
						if(raycastHit.collider.gameObject != null) {
							ScriptTouchable scriptTouchableHitted = raycastHit.collider.gameObject.GetComponent<ScriptTouchable>();

							if(scriptTouchableHitted != null) {
								ProcessTouchable(scriptTouchableHitted, touchPosScreenVector);
							}
						}
					}
				}
			}
		}
		//Check for drop to raise events
		else {
			//If one of touchables was still touched, then raise drop event for each of them
			foreach(ScriptTouchable scrToRelease in listCurrentTouchables) {
				if(scrToRelease.OnDrop != null) {
					scrToRelease.OnDrop();
				}
				scrToRelease.ClearFlags();
			}

			listCurrentTouchables.Clear();
		}
	}

	void OnGUI() {
		
	}

	public static int QtyOfActiveTouchables {
		get { return listCurrentTouchables.Count; }
	}

	public static bool IsTouching {
		get { return wasThereATouch; }
	}

	/// <summary>
	/// A limit of 0 means no limit; otherwise the touchable is processed only while the active
	/// count is below the limit, and that count includes this touchable once it has been added.
	/// </summary>
	private static void ProcessTouchable(ScriptTouchable scriptTouchable, Vector3 touchScreenPos) 
	{
		//Control: Max qty of touchables active check in unity editor
		if(scriptTouchable.MaxQtyOfTouchablesActiveToWorkWith == 0 || (scriptTouchable.MaxQtyOfTouchablesActiveToWorkWith > ScriptTouchManager.QtyOfActiveTouchables)) {
			//First touch - OnClic
			if(!scriptTouchable.isTouched) 
			{
				// isTouched guards the add below, so each touchable enters the list once per
				// press.
				scriptTouchable.isTouched = true;

				//Flags
				scriptTouchable.firstClicWorldPos = touchScreenPos;
				// Both fields hold screen coordinates, which GetDraggingDeltaInParcToScreen
				// divides by the screen size.
				scriptTouchable.currentClicWorldPos = touchScreenPos;

				//Clic
				scriptTouchable.dateFirstClic = System.DateTime.Now;
				scriptTouchable.dateLastClic = scriptTouchable.dateFirstClic;

				listCurrentTouchables.Add(scriptTouchable);

				if(scriptTouchable.OnClic != null) {
					scriptTouchable.OnClic();
				}
			}
			//Touching continues - OnDragging Event
			else 
			{
				scriptTouchable.currentClicWorldPos = touchScreenPos;
				scriptTouchable.dateLastClic = System.DateTime.Now;

				//Raise OnDragging event only if distance is far enough
				Vector2 deltaDistancesParc = scriptTouchable.GetDraggingDeltaInParcToScreen();

				if(scriptTouchable.OnDragging != null) {
					if((Mathf.Abs(deltaDistancesParc.x) >= scriptTouchable.ParcOfScreenToConsiderSlideX) ||
						(Mathf.Abs(deltaDistancesParc.y) >= scriptTouchable.ParcOfScreenToConsiderSlideY)) 
					{
						scriptTouchable.OnDragging();
					}
				}
			}
		}
	}

	#region public static
	public static Vector3 TouchDelta {
		get { return new Vector3 (touchDeltaX, touchDeltaY, touchDeltaZ); }
	}

	#endregion

	#region ClicInitial
	/// <summary>
	/// The origin is per instance while the deltas it produces are static.
	/// </summary>
	private float initialMouseClicX = 0;
	private float initialMouseClicY = 0;
	private float initialMouseClicZ = 0;

	private bool isClicking = false;

	private static float touchDeltaX = 0;
	private static float touchDeltaY = 0;
	private static float touchDeltaZ = 0;

	private static Vector2 touchDeltaNotNormalized = new Vector2(0,0);

	private static float touchPosX = 0;
	private static float touchPosY = 0;
	private static float touchPosZ = 0;

	/// <summary>
	/// Touchables grabbed during the current press, in order of first contact.
	/// </summary>
	private static List<ScriptTouchable> listCurrentTouchables = new List<ScriptTouchable>();

	#endregion

	/// <summary>
	/// Sets _inst at construction, so it points to the most recently constructed instance.
	/// </summary>
	public ScriptTouchManager() {
		_inst = this;
	}
}

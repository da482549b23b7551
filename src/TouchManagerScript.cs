/*
 * Turns the primary mouse button into a single touch each frame and routes that touch to the
 * hero's spell system, the hero, dialogue, chests, the attack-mode and FATS controls, end turn and
 * camera zoom, the item wheel and quick slots, and finally to attacks or movement. Update keeps
 * the touch position and drag deltas in static fields, which the static properties expose to other
 * scripts. Many branches act once per press: they acknowledge the touch through ScriptTouchPointer
 * and end the frame. Item use is a small state machine: SetStateForItemUse moves between Gameplay,
 * UsingUsageType and WaitingForProcessing, and a later Update applies the chosen item through
 * UseItem. Releasing the touch resolves the drop of a dragged inventory item, restores its
 * visuals, records the hero's tile and turns input back on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TouchManagerScript : MonoBehaviour {
	public static TouchManagerScript _inst;

	/// <summary>
	/// Stores this instance in the static _inst, so each newly constructed instance replaces the
	/// one before it; the FATS branch of Update reads _inst.audioFATS through it.
	/// </summary>
	public TouchManagerScript() {
		_inst = this;
	}

	/// <summary>
	/// Sound spawned at the hero's position when a touch on an enemy opens the FATS view.
	/// </summary>
	public AudioClip audioFATS;



	/// <summary>
	/// Counts presses on the hero inside the double-tap window. It is compared against 1 and set
	/// back to 0 when the window expires or is re-armed.
	/// </summary>
	int timesClickedForDoubleClic = 0;

	/// <summary>
	/// Double-tap window for the hero. Update ticks it while enabledFlag is set, and when its
	/// Update returns true it is disabled and the press count is cleared.
	/// </summary>
	public Timer timerDoubleClicMainPlayer = new Timer();

	/// <summary>
	/// Height reference for grabbing the wheel: a touch on the wheel handle starts StartDrag only
	/// when its world y is at most 5 units above this transform's y.
	/// </summary>
	public Transform transBolitaPreForStartInvDraggingReference;

	/// <summary>
	/// Item-use modes. Gameplay is normal play, UsingUsageType waits for the player to pick a
	/// target or a spot, and WaitingForProcessing holds a finished choice until a later Update
	/// applies the item.
	/// </summary>
	public enum TouchManagerState {
		Gameplay,
		UsingUsageType,
		WaitingForProcessing,
	}

	/// <summary>
	/// When true, every step from dialogue handling down to attacks and movement is skipped while
	/// touching. The spell-system, hero-tap and pointer steps before that check still run.
	/// </summary>
	public static bool blockUI = false;

	public GameObject goMap;

	public GameObject goParteArribaPantallaDeJuego;

	public static string guiRightItemSet = string.Empty;
	public static string guiLeftTopItemSet = string.Empty;
	public static string guiRightTopItemSet = string.Empty;

	public AudioSource audioSource;

	public AudioClip grabSound;
	public AudioClip soundSwitch;

	/// <summary>
	/// Marker that follows the raw touch point on every routed frame and is hidden on release.
	/// </summary>
	public GameObject goTouchPointer;

	public GameObject btnClose;
	public GameObject btnRightHotkey;
	public GameObject btnLeftTopHotkey;
	public GameObject btnRightTopHotkey;

	/// <summary>
	/// Quick slots whose count labels are cleared in Start and which are scanned at drop time;
	/// other loops reach slots through ScriptGameplayQuickSlot.Get instead.
	/// </summary>
	public ScriptGameplayQuickSlot[] arrQuickSlots;



	/// <summary>
	/// Hero tile position recorded on every frame with no touch, so during a press it holds the
	/// tile where the press began.
	/// </summary>
	static int mainPlayerBeforeTouch_VirtualPosX;
	static int mainPlayerBeforeTouch_VirtualPosY;


	private bool mouseIsDown;

	/// <summary>
	/// Weapon taken off by the melee-switch button, kept so a later press of that button can equip
	/// the same weapon again.
	/// </summary>
	string mainPlayerLastEquippedWeapon = string.Empty;

	/// <summary>
	/// True once the hero's VPosX or VPosY differs from the values recorded on the last touch-free
	/// frame. The wheel handle only starts a drag while this is false.
	/// </summary>
	public static bool HasMainPlayerMovedSinceTouch() {
		return GameManagerScript._inst._MainPlayer.VPosX != mainPlayerBeforeTouch_VirtualPosX || GameManagerScript._inst._MainPlayer.VPosY != mainPlayerBeforeTouch_VirtualPosY;
	}

	/// <summary>
	/// Empties the quick-slot count labels and clears both touch flags before the first Update.
	/// </summary>
	void Start() {
		foreach (ScriptGameplayQuickSlot sQuickSlot in arrQuickSlots) {
			sQuickSlot.leftBotItemText.text = string.Empty;
		}
		wasThereATouch = false;
		wasThereATouchLastUpdateAndNowIsUp = false;
	}

	public static bool IsGrabingObject {
		get {
			// goForDragging is set when a wheel Slot_Up collider is held past 0.25 seconds and is
			// cleared on release.
			return goForDragging != null;
		}
	}

	public static bool IsTouching {
		get {
			return wasThereATouch;
		}
	}

	public static bool IsDragging {
		get {
			// After the first frame of a press, touchDeltaX and touchDeltaY hold a unit direction,
			// not a distance. So this is true for any movement close enough to an axis. A drag of
			// (10,0) gives (1,0) and counts. A drag of (4,3) gives (0.8,0.6) and one of (3,4)
			// gives (0.6,0.8); neither is strictly above 0.8, so near-diagonal moves never count.
			// With no movement both components are 0.
			return Mathf.Abs(touchDeltaX) > 0.8f || Mathf.Abs(touchDeltaY) > 0.8f;
		}
	}

	/// <summary>
	/// Returns the unit direction from the point where the press started; use
	/// touchDeltaNotNormalized when the size of the movement matters.
	/// </summary>
	public static Vector2 GetDraggingDelta {
		get {
			return new Vector2(touchDeltaX, touchDeltaY);
		}
	}

	/// <summary>
	/// Converts the stored screen position with the main camera. Update sets that position to (0,0)
	/// on frames with no touch, so reading this then gives the world point for screen coordinate
	/// (0,0).
	/// </summary>
	public static Vector2 CurrentTouchWorldPos {
		get {
			return UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(touchPosX, touchPosY));
		}
	}

	static bool wasThereATouchLastUpdateAndNowIsUp;
	/// <summary>
	/// True only on frames where the left mouse button is held. Update clears it at the start of
	/// every frame that gets past the scene-loading check.
	/// </summary>
	static bool wasThereATouch;

	/// <summary>
	/// Screen position where the current press began; deltas are measured from here, not from the
	/// previous frame.
	/// </summary>
	float initialMouseClicX;
	float initialMouseClicY;

	/// <summary>
	/// Separates the first frame of a press from later ones. The first frame records the start
	/// point and leaves the deltas at 0; later frames compute them.
	/// </summary>
	bool isClicking;

	static float touchDeltaX;
	static float touchDeltaY;

	/// <summary>
	/// Movement since the press began, as a fraction of the screen size on each axis, clamped to
	/// -1..1. For example, 216 pixels to the right on a 1080-pixel-wide screen gives x = 0.2, which
	/// passes the 0.1 threshold that rotates the wheel.
	/// </summary>
	public static Vector2 touchDeltaNotNormalized;

	static float touchPosX;
	static float touchPosY;

	/// <summary>
	/// One-shot request, set when a hotkey or close-button press turns enablePlayerInput off. The
	/// next touch-free frame clears it and turns input back on, so the press that used a hotkey
	/// cannot also move or attack.
	/// </summary>
	public static bool enablePlayerInputAfterIsNoTouchingOnce;

	/// <summary>
	/// How long the current press has been held. Time is added only on frames that pass the
	/// hero's-turn check, and it resets to 0 on release. Holding a wheel slot past 0.25 seconds
	/// starts an item drag.
	/// </summary>
	static float secondsTouching;

	/// <summary>
	/// Marks the current drag as an item taken from the wheel, so release runs the drop rules
	/// (equip, use, give to an interactable or assign to a quick slot) before the item snaps back.
	/// </summary>
	bool enableCustomItemInvBallDragOffForSlot;

	/// <summary>
	/// Object that follows the touch while an item is dragged. Release moves it back to
	/// draggingObjectOriginalPos and sets this to null.
	/// </summary>
	public static GameObject goForDragging;

	/// <summary>
	/// These flags record which visual changes the grab applied (smaller scale, faded sprites on
	/// the GUI_Borders layer, raised sorting order), so the release block can undo each one.
	/// </summary>
	bool modScaleWhileDragging;
	bool modAlphaCustomSlotSprForInvBolita;
	bool modCustomPutLayerOrderBackForSpriteAndBgInSlots;

	/// <summary>
	/// Set when the touch passes over the wheel's Slot_Up collider, and cleared on release.
	/// </summary>
	bool touchedSlotUpButtonSinceTouch;

	/// <summary>
	/// Usage type of the item being used. It picks the branch both in the UsingUsageType routing
	/// and in the WaitingForProcessing step.
	/// </summary>
	GItemUsageType stateUsageType;
	TouchManagerState state;

	/// <summary>
	/// The dragged object always returns here on release; any effect of the drop comes from the
	/// drop rules, not from where the object ends up.
	/// </summary>
	Vector3 draggingObjectOriginalPos = default(Vector3);

	/// <summary>
	/// Scale applied while dragging (0.65 on both axes, set at grab time); release sets the scale
	/// back to 1.
	/// </summary>
	float modScaleWhileDrag_X = 1f;
	float modScaleWhileDrag_Y = 1f;

	/// <summary>
	/// Name of the item taken from the pressed quick slot. The WaitingForProcessing and
	/// SelectAnywhere branches use it when the item is finally applied.
	/// </summary>
	string pressingItemAtHotkey = string.Empty;

	/// <summary>
	/// Switches the item-use mode and sets up its UI. Entering UsingUsageType shows the close
	/// button, plus a prompt toast for SelectAllyOrEnemy and SelectAnywhere. For InstantSelf it
	/// recurses straight into WaitingForProcessing and returns before the last line, so the state
	/// ends as WaitingForProcessing and the close button is not shown. Entering Gameplay removes
	/// any prompt toast and hides the close button. WaitingForProcessing only stores the state and
	/// usage type.
	/// </summary>
	public void SetStateForItemUse(TouchManagerState state, GItemUsageType stateUsageType) {
		this.stateUsageType = stateUsageType;
		switch (state) {
		case TouchManagerState.UsingUsageType:
			switch (this.stateUsageType) {
			case GItemUsageType.None:
				break;
			case GItemUsageType.InstantSelf:
				SetStateForItemUse(TouchManagerState.WaitingForProcessing, this.stateUsageType);
				return;
			case GItemUsageType.SelectAllyOrEnemy:
				gameToastForStateMessage = GameManagerScript._inst.SpawnGameToast(LanguageHelper.GetText(LanguageTag.SelectATarget), Color.yellow, true, 0f).GetComponent<ScriptGameToast>();
				break;
			case GItemUsageType.SelectAllyOrSelf:
				break;
			case GItemUsageType.SelectEnemy:
				break;
			case GItemUsageType.SelectOpenDoor:
				break;
			case GItemUsageType.SelectWalkableTile:
				break;
			case GItemUsageType.SelectCover:
				break;
			case GItemUsageType.SelectNonWalkable:
				break;
			case GItemUsageType.SelectWall:
				break;
			case GItemUsageType.SelectAnywhere:
				gameToastForStateMessage = GameManagerScript._inst.SpawnGameToast(LanguageHelper.GetText(LanguageTag.SelectAnywhere), Color.yellow, true, 0f).GetComponent<ScriptGameToast>();
				// The toast is acknowledged for the press that chose the hotkey. The
				// SelectAnywhere branch only throws while no touch is acknowledged, so it waits
				// for a new press; acknowledgements are cleared when the touch is released.
				ScriptTouchPointer.AknowledgeTouchUntilPressUp(gameToastForStateMessage.gameObject);
				break;
			}
			btnClose.SetActive(true);
			break;
		case TouchManagerState.Gameplay:
			if (gameToastForStateMessage != null) {
				gameToastForStateMessage.Kill();
				gameToastForStateMessage = null;
			}
			btnClose.SetActive(false);
			break;
		}
		this.state = state;
	}

	/// <summary>
	/// Applies an inventory item to an optional target through GPlayerEquipmentFunctions. The wheel
	/// sprites are refreshed only on success, and the returned message is always shown as a
	/// two-second toast, green on success and red on failure.
	/// </summary>
	void UseItem(string itemName, GameObject target) {
		
		bool result;
		string msg;
		GPlayerEquipmentFunctions.UseItem(itemName, GameManagerScript._inst._MainPlayer, target, out result, out msg);
		if (result) {
			Script_GUI_Gameplay_AgarraderaInicial._inst.RefreshItemsSprites();
		}
		GameManagerScript._inst.SpawnGameToast(msg, (result ? Color.green : Color.red), false, 2f	);
	}


	/// <summary>
	/// Runs the whole touch pipeline once per frame: sample input, handle a release, apply a
	/// pending item use, tick the double-tap timer, then route a held touch. Many branches return
	/// early and skip every step after them, so the order of the blocks below is the priority order
	/// of touch targets.
	/// </summary>
	void Update() {
		if (ScriptSceneLoaderControl.isStarting) {
			return;
		}
		// Touch state and deltas are reset every frame, so they stay zero unless the button is
		// held during this frame.
		wasThereATouch = false;

		touchPosX = 0;
		touchPosY = 0;

		touchDeltaX = 0;
		touchDeltaY = 0;

		if (Input.GetMouseButton(0)) {
			this.mouseIsDown = true;
			Vector3 pos = Input.mousePosition;
			wasThereATouch = true;

			touchPosX = pos.x;
			touchPosY = pos.y;

			// First frame of a press: the start point is recorded and all deltas stay 0, so
			// IsDragging is false on this frame.
			if (!isClicking) {
				isClicking = true;
				touchDeltaX = 0f;
				touchDeltaY = 0f;

				initialMouseClicX = pos.x;
				initialMouseClicY = pos.y;

				touchDeltaNotNormalized = new Vector2();

			} else {
				// These are raw pixels at this point. They are copied into a clamped screen
				// fraction and then replaced by their unit direction. Example: moving 300 px right
				// and 400 px up on a 1000x800 screen gives touchDeltaNotNormalized (0.3, 0.5) and
				// touchDeltaX/Y (0.6, 0.8).
				touchDeltaX = pos.x - initialMouseClicX;
				touchDeltaY = pos.y - initialMouseClicY;

				// Divide them if you need to apply this to snap between -1 to 1
				float parcX = (touchDeltaX / Screen.width);
				float parcY = (touchDeltaY / Screen.height);

				touchDeltaNotNormalized = new Vector2(Mathf.Clamp(parcX, -1, 1), Mathf.Clamp(parcY, -1, 1));

		        Vector2 curDir = new Vector2(touchDeltaX, touchDeltaY);
		        curDir.Normalize();
		        touchDeltaX = curDir.x;
		        touchDeltaY = curDir.y;
			}
		} else {
			isClicking = false;
		}

		// The state toast is forgotten once its object has been deactivated, so later checks, such
		// as the not-enough-AP guard, can spawn a new one.
		if (gameToastForStateMessage != null) {
			if (!gameToastForStateMessage.gameObject.activeSelf) {
				gameToastForStateMessage = null;
			}
		}
		// The current wheel slot's label is shown only while the wheel is up and waiting and
		// nothing is being dragged or grabbed; otherwise it is hidden.
		if (Script_GUI_Gameplay_AgarraderaInicial.isUp && !IsDragging && !IsGrabingObject && Script_GUI_Gameplay_AgarraderaInicial._inst.state == Script_GUI_Gameplay_AgarraderaInicial.AgarraderaState.Waiting) {
			if (!Script_GUI_Gameplay_AgarraderaInicial.IsShowingCurrentSlotText) {
				Script_GUI_Gameplay_AgarraderaInicial.ShowCurrentSlotText();
			}
		} else {
			if (Script_GUI_Gameplay_AgarraderaInicial.IsShowingCurrentSlotText) {
				Script_GUI_Gameplay_AgarraderaInicial.HideCurrentSlotText();
			}
		}

		// With no touch, ScriptTouchPointer's collision and acknowledgement lists are emptied;
		// this is what ends each "until press up" acknowledgement.
		if (!wasThereATouch) {
			ScriptTouchPointer.listGOColliding.Clear();
			ScriptTouchPointer.listAknowledgedTouches.Clear();
		}
		if (wasThereATouch && !wasThereATouchLastUpdateAndNowIsUp) {
			wasThereATouchLastUpdateAndNowIsUp = true;
		}

		bool hasJustBeenTouchedUp = false;
		if (wasThereATouchLastUpdateAndNowIsUp && !wasThereATouch) {
			hasJustBeenTouchedUp = true;
		}

		// Release handling. It runs on every frame without a touch, but the drop rules run only
		// while something is being dragged.
		if (!wasThereATouch) {
			if (goForDragging != null) {
				if (enableCustomItemInvBallDragOffForSlot) {
					bool isTargetMainPlayer = false;
					bool isTheObjectInteractable = false;
					bool isTargetAnEnemy = false;

					// Item info for the wheel's cursor slot, read from the hero's inventory at
					// index itemCursor + 1.
					GItemInfo sGrababbleObjectGItemInfo = GClassLibrary.GetItemInfo(GameManagerScript._inst._MainPlayer.dicOfItems.GetKeyByIndex(Script_GUI_Gameplay_AgarraderaInicial.itemCursor + 1));
					// Drop targets are checked in this order: the hero, then an enemy, then an
					// interactable, and otherwise a quick slot (handled further down).
					if (ScriptItemGrabbed.isTouchingMainPlayer) {
						isTargetMainPlayer = true;
					} else {
						if (ScriptItemGrabbed.isTouchingAnEnemyPlayer) {
							isTargetAnEnemy = true;
						} else {
							if (ScriptItemGrabbed.isTouchingAnInteractable) {
								isTheObjectInteractable = true;
							}
						}
					}

					// Dropped on the hero: Equip items are equipped, Use items with a unique
					// behaviour are used on the hero, and anything else shows "impossible". The
					// wheel sprites are refreshed in every case.
					if (isTargetMainPlayer) {
						if (sGrababbleObjectGItemInfo.dragSelfBehaviour == GDragSelfBehaviour.Equip) {
							bool success;
							string msg;
							GPlayerEquipmentFunctions.EquipItem(sGrababbleObjectGItemInfo.name, GameManagerScript._inst._MainPlayer, out success, out msg);
							GameManagerScript._inst.SpawnGameToast(msg, (success ? Color.green : Color.red), false, 2f);
							Script_GUI_Gameplay_AgarraderaInicial._inst.RefreshItemsSprites();
						} else {
							if (sGrababbleObjectGItemInfo.dragSelfBehaviour == GDragSelfBehaviour.Use) {
								if (sGrababbleObjectGItemInfo.itemUniqueBehaviour != GItemUniqueBehaviour.None) {
									UseItem(sGrababbleObjectGItemInfo.name, null);
									UpdateAllQuickSlotsStuff();
								} else {
									GameManagerScript._inst.SpawnGameToast(LanguageHelper.GetText(LanguageTag.ThatIsImpossible), Color.red, false, 2f);
									Script_GUI_Gameplay_AgarraderaInicial._inst.RefreshItemsSprites();
								}
							} else {
								GameManagerScript._inst.SpawnGameToast(LanguageHelper.GetText(LanguageTag.ThatIsImpossible), Color.red, false, 2f);
								Script_GUI_Gameplay_AgarraderaInicial._inst.RefreshItemsSprites();
							}
						}
					} else {
						if (isTargetAnEnemy) {
							
						} else {
							// Dropped on an interactable: the object receives the item info
							// through OnDropItem, then the quick slots and the wheel are redrawn.
							if (isTheObjectInteractable) {
								PlayerInteractableScript sPlayerInteractableObj = ScriptItemGrabbed.goInteractableTouch.GetComponent<PlayerInteractableScript>();
								sPlayerInteractableObj.OnDropItem(sGrababbleObjectGItemInfo);
								UpdateAllQuickSlotsStuff();
								Script_GUI_Gameplay_AgarraderaInicial._inst.RefreshItemsSprites();
							} else {
								// Dropped anywhere else: items with no usage type cannot go on a
								// quick slot. Otherwise each slot under the drop takes the item,
								// and the first other slot already holding it is emptied, so the
								// item is moved rather than copied. For example, an item on slot 2
								// dropped on slot 0 leaves slot 2 as "none" and slot 0 holding the
								// item.
								if (sGrababbleObjectGItemInfo.itemUsageType == GItemUsageType.None) {
									GameManagerScript._inst.SpawnGameToast(LanguageHelper.GetText(LanguageTag.ThatIsImpossible), Color.red, false, 2f);
								} else {
									foreach (ScriptGameplayQuickSlot sQuickSlot in arrQuickSlots) {
										if (sQuickSlot.isBeingTouchedByGrababble) {
											for (int k = 0, kLen = ScriptGameplayQuickSlot.QuantityOfQuickSlots; k < kLen; ++k) {
												if (k == sQuickSlot.index) {
													continue;
												}
												ScriptGameplayQuickSlot sQSlot = ScriptGameplayQuickSlot.Get(k);
												if (sQSlot.itemSet == sGrababbleObjectGItemInfo.name) {
													EmptyHotkeySlot(sQSlot);
													break;
												}
											}
											sQuickSlot.itemSet = sGrababbleObjectGItemInfo.name;
											UpdateQuickslotItem(sQuickSlot);
										}
									}
								}
							}
						}
					}
				}

				// Undoes the grab visuals: position, scale 1, full alpha, the UI_World sorting
				// layer and a sorting order one step lower. If the sprite's order was 5 before the
				// grab, the grab leaves sprite 6 and background 5, and this leaves sprite 5 and
				// background 4.
				goForDragging.transform.position = draggingObjectOriginalPos;
				if (modScaleWhileDragging) {
					goForDragging.transform.localScale = new Vector3(1f, 1f);
				}
				if (modAlphaCustomSlotSprForInvBolita) {
					SpriteRenderer sprRendSprite = ScriptItemGrabbed._inst.srSprite;
					SpriteRenderer sprRendBg = ScriptItemGrabbed._inst.srSlotBg;
					sprRendSprite.color = new Color(sprRendSprite.color.r, sprRendSprite.color.g, sprRendSprite.color.b, 1f);
					sprRendBg.color = new Color(1f, 1f, 1f, 1f);
					sprRendSprite.sortingLayerName = "UI_World";
					sprRendBg.sortingLayerName = "UI_World";
					if (modCustomPutLayerOrderBackForSpriteAndBgInSlots) {
						sprRendSprite.sortingOrder = sprRendSprite.sortingOrder - 1;
						sprRendBg.sortingOrder = sprRendSprite.sortingOrder - 1;
					}
				}
				goForDragging = null;
			}

			// Cleared only after the drop rules above, because they read this flag to find the
			// target slot. Hotkey detection sets it again while a slot is touched.
			for (int i = 0, i2 = ScriptGameplayQuickSlot.QuantityOfQuickSlots; i < i2; ++i) {
				ScriptGameplayQuickSlot sQuickSlot = ScriptGameplayQuickSlot.Get(i);
				sQuickSlot.isBeingTouchedByGrababble = false;
			}

			// Recorded on every touch-free frame; HasMainPlayerMovedSinceTouch compares the hero's
			// tile against these values.
			mainPlayerBeforeTouch_VirtualPosX = GameManagerScript._inst._MainPlayer.VPosX;
			mainPlayerBeforeTouch_VirtualPosY = GameManagerScript._inst._MainPlayer.VPosY;

			// Input is turned back on once after a hotkey or close-button press turned it off for
			// the length of that press.
			if (enablePlayerInputAfterIsNoTouchingOnce) {
				enablePlayerInputAfterIsNoTouchingOnce = false;
				enablePlayerInput = true;
			}
			goTouchPointer.SetActive(false);

			secondsTouching = 0f;

			touchedSlotUpButtonSinceTouch = false;
		}

		// Applies a chosen item on the frame after it was chosen, whether or not the touch is
		// still held. InstantSelf uses the item on the hero. SelectAllyOrEnemy uses it on
		// goSelectedTarget and acknowledges that target, so the attack branch, which skips an
		// acknowledged goSelectedTarget, does not also attack with the same press. Both go back to
		// Gameplay and redraw the quick slots, and the wheel if it is up.
		if (state == TouchManagerState.WaitingForProcessing) {
			switch (stateUsageType) {
			case GItemUsageType.InstantSelf:
				UseItem(pressingItemAtHotkey, null);
				for (int i = 0, i2 = ScriptGameplayQuickSlot.QuantityOfQuickSlots; i < i2; ++i) {
					UpdateQuickslotItem(ScriptGameplayQuickSlot.Get(i));
				}
				UpdateAllQuickSlotsStuff();
				SetStateForItemUse(TouchManagerState.Gameplay, GItemUsageType.None);
				if (Script_GUI_Gameplay_AgarraderaInicial.isUp) {
					Script_GUI_Gameplay_AgarraderaInicial._inst.RefreshItemsSprites();
					Script_GUI_Gameplay_AgarraderaInicial.ShowCurrentSlotText();
				}
				break;
			case GItemUsageType.SelectAllyOrEnemy:
				UseItem(pressingItemAtHotkey, goSelectedTarget);
				UpdateAllQuickSlotsStuff();
				SetStateForItemUse(TouchManagerState.Gameplay, GItemUsageType.None);
				ScriptTouchPointer.AknowledgeTouchUntilPressUp(goSelectedTarget);
				if (Script_GUI_Gameplay_AgarraderaInicial.isUp) {
					Script_GUI_Gameplay_AgarraderaInicial._inst.RefreshItemsSprites();
					Script_GUI_Gameplay_AgarraderaInicial.ShowCurrentSlotText();
				}
				break;
			}
		}

		// Ticks the double-tap window; when it expires, the press count starts over.
		if (timerDoubleClicMainPlayer.enabledFlag) {
			if (timerDoubleClicMainPlayer.Update()) {
				// Reset timer if it reachs the limit
				timerDoubleClicMainPlayer.enabledFlag = false;
				timesClickedForDoubleClic = 0;
			}
		}


		// All touch routing below needs the hero's turn and an empty action queue, or the hero's
		// own spell system under way (its runes, target and close button are handled below);
		// otherwise the touch is ignored for this frame.
		if (wasThereATouch && TurnsManagerScript.IsItsTurn(GameManagerScript._inst._MainPlayer) && (TurnsManagerScript.GetQtyOfAllActions() == 0 ||
			GameManagerScript._inst._MainPlayer.IsActionOnGoing() && GameManagerScript._inst._MainPlayer.GetActionNameOnGoing() == ActionName.DoSpellSystem)) {
			// Two positions are computed below. The raw touch world point is used for most GUI
			// hits. The world position TileManagerScript gives for the touched tile is used for
			// players, enemies, wheel slots and hotkeys, so a tap anywhere on a tile hits what
			// stands on it.
			secondsTouching += Time.deltaTime;
			Vector3 touchPos = UnityEngine.Camera.main.ScreenToWorldPoint(new Vector3(touchPosX, touchPosY));
			int virPosXFromTouch;
			int virPosYFromTouch;
			TileManagerScript.ConvertWorldSpaceToVirtualPos(touchPos.x, touchPos.y, out virPosXFromTouch, out virPosYFromTouch);
			float worldPosX_FromVirPos;
			float worldPosY_FromVirPos;
			TileManagerScript.ConvertVirtualPosToWorldSpace(virPosXFromTouch, virPosYFromTouch, out worldPosX_FromVirPos, out worldPosY_FromVirPos);
			PlayerScript mainPlayer = GameManagerScript._inst._MainPlayer;

			// While the hero's spell system runs and this press has not been acknowledged yet, a
			// tap on the close tag cancels the spell system. Otherwise, if the spell wants an
			// enemy and has none, the first enemy PlayerScript on the touched tile becomes its
			// target. Either outcome ends the frame.
			if (GameManagerScript._inst._MainPlayer.IsActionOnGoing() && 
				GameManagerScript._inst._MainPlayer.GetActionNameOnGoing() == ActionName.DoSpellSystem &&
				!ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching()) {
				
				Vector2 posSpellClose = CurrentTouchWorldPos;
				int iLm = 1 << LayerMask.NameToLayer("GUI_Gameplay");
				Collider2D[] arrC2Ds_iLM = Physics2D.OverlapPointAll(new Vector2(posSpellClose.x, posSpellClose.y), iLm);
				foreach (Collider2D collider in arrC2Ds_iLM) {
					if (collider.CompareTag("GUI_Gameplay_Cerrar")) {
						btnClose.SetActive(false);
						GameManagerScript._inst._MainPlayer.CancelSpellSystem();
						ScriptTouchPointer.AknowledgeTouchUntilPressUp(btnClose);
						return;
					}
				}

				if (GameManagerScript._inst._MainPlayer.spellSystemWantsEnemyTarget) {
					if (GameManagerScript._inst._MainPlayer.spellSystemPlayerTarget == null) {
						int iLm_Enmy = 1 << LayerMask.NameToLayer("Enemies");
						Collider2D[] arrC2Ds_iLM_Enmy = Physics2D.OverlapPointAll(new Vector2(worldPosX_FromVirPos, worldPosY_FromVirPos), iLm_Enmy);
						foreach (Collider2D collider in arrC2Ds_iLM_Enmy) {
							if (collider != null && collider.gameObject != null) {
								PlayerScript playerTouched = collider.gameObject.GetComponent<PlayerScript>();
								if (playerTouched != null) {
									GameManagerScript._inst._MainPlayer.spellSystemPlayerTarget = playerTouched;
									ScriptTouchPointer.AknowledgeTouchUntilPressUp(playerTouched.gameObject);
									return;
								}
							}
						}
					}
				}
			}

			// Hero double tap, tested on the hero's tile. The first frame of the first press arms
			// the 0.5 s timer with count 0. The next frame of that press sees the armed timer,
			// sets the count to 1 and acknowledges the hero, so the rest of that press is ignored
			// here. A second press before the timer expires reaches the inner else and opens the
			// spell system if no action is running, spells are known and spell points are not 0.
			if (!ScriptTouchPointer.IsAknowledged(GameManagerScript._inst._MainPlayer.gameObject)) {
				int iLm = 1 << LayerMask.NameToLayer("Player");
				Collider2D[] arrC2Ds_iLM = Physics2D.OverlapPointAll(new Vector2(worldPosX_FromVirPos, worldPosY_FromVirPos), iLm);
				foreach (Collider2D collider in arrC2Ds_iLM) {
					if (collider != null && collider.gameObject != null) {
						PlayerScript playerTouched = collider.gameObject.GetComponent<PlayerScript>();
						if (playerTouched != null) {
							if (timerDoubleClicMainPlayer.enabledFlag) {
								if (timesClickedForDoubleClic < 1) {
									timesClickedForDoubleClic++;
								} else {
									if (!GameManagerScript._inst._MainPlayer.IsActionOnGoing()) {
										if (GameManagerScript._inst._MainPlayer.dicSpellsKnown.Count > 0) {
											if (GameManagerScript._inst._MainPlayer.spellSystem.currentSpellPoints == 0) {
												GameManagerScript._inst.SpawnMiniGameToast(GameManagerScript._inst._MainPlayer.gameObject, LanguageHelper.GetText(LanguageTag.Exhausted), Color.red);
											} else {
												GameManagerScript._inst._MainPlayer.ScheduleDoSpellSystem();
											}
										}
									}
								}
								ScriptTouchPointer.AknowledgeTouchUntilPressUp(GameManagerScript._inst._MainPlayer.gameObject);
							} else {
								// Start waiting for a second touch and if it's positive, go for the spell system
								timerDoubleClicMainPlayer.Reset(0.5f);
								timesClickedForDoubleClic = 0;
							}
							break;
						}
					}
				}
			}

			// While the spell system runs and the wheel is down, spell buttons receive Touch on
			// every frame of the press, with no acknowledgement check.
			if (GameManagerScript._inst._MainPlayer.IsActionOnGoing() && GameManagerScript._inst._MainPlayer.GetActionNameOnGoing() == ActionName.DoSpellSystem) {
				Vector2 p = CurrentTouchWorldPos;
				int iLm = 1 << LayerMask.NameToLayer("GUI_Gameplay");
				Collider2D[] arrC2Ds_iLM = Physics2D.OverlapPointAll(new Vector2(p.x, p.y), iLm);
				foreach (Collider2D collider in arrC2Ds_iLM) {
					if (collider.gameObject != null && !Script_GUI_Gameplay_AgarraderaInicial.isUp) {
						ScriptSpellSystemBtn sSpellSBtn = collider.GetComponent<ScriptSpellSystemBtn>();
						if (sSpellSBtn != null) {
							sSpellSBtn.Touch();
						}
					}
				}
			}

			Vector2 tP = CurrentTouchWorldPos;


			if (!goTouchPointer.activeSelf) {
				goTouchPointer.SetActive(true);
			}
			Vector2 pointerPos = CurrentTouchWorldPos;
			goTouchPointer.transform.position = new Vector3(pointerPos.x, pointerPos.y);

			// A UI block, or an acknowledged dialogue, skips everything below for this frame.
			if (blockUI || ScriptTouchPointer.IsAknowledged(ScriptDialogue._inst.gameObject)) {
				// Nothing
			} else {
				// Set by a chest's onTouch; true means the chest has taken the touch.
				bool stopTouchLogic = false;
				// A dialogue can only be started, sped up or answered while the hero has no action
				// running.
				if (GameManagerScript._inst._MainPlayer.IsActionOnGoing()) {
					// Nothing
				} else {
					Vector2 posDialogueStart = CurrentTouchWorldPos;
					int iLm_Dialogues = 1 << LayerMask.NameToLayer("GUI_Gameplay");
					Collider2D[] arrC2Ds_Dialogues = Physics2D.OverlapPointAll(new Vector2(posDialogueStart.x, posDialogueStart.y), iLm_Dialogues);
					foreach (Collider2D collider in arrC2Ds_Dialogues) {
						// Starting a dialogue needs the enemy that owns the button to be within
						// one tile by GetHighestTileDistInAxesToPlayer. If it is farther away, a
						// "too far away" mini toast appears over the hero instead.
						if (collider.gameObject != null && collider.gameObject.CompareTag("GUI_Gameplay_Start_Dialogue")) {
							EnemyScript sEnemy = collider.GetComponent<ScriptEnemyBtnStartDialogue>().owner;
							int highestTileDist = GameManagerScript._inst._MainPlayer.GetHighestTileDistInAxesToPlayer(sEnemy);
							if (highestTileDist <= 1) {
								ScriptDialogue._inst.Init(sEnemy, sEnemy.dialogueName);
							} else {
								GameManagerScript._inst.SpawnMiniGameToast(GameManagerScript._inst._MainPlayer.gameObject, LanguageHelper.GetText(LanguageTag.TooFarAway), Color.red);
							}
						}
					}


					// Speed-up fires once per press. Acknowledging the dialogue object stops any
					// repeat here and, through the check at the top of this block, all further
					// routing for the press.
					if (ScriptDialogue._inst.status == ScriptDialogue.DialogueStatus.OnGoingText) {
						Vector2 posDialogueSpeedup = CurrentTouchWorldPos;
						int iLm_Dialogues_Speedup = 1 << LayerMask.NameToLayer("GUI_Gameplay");
						Collider2D[] arrC2Ds_Dialogues_Speedup = Physics2D.OverlapPointAll(new Vector2(posDialogueSpeedup.x, posDialogueSpeedup.y), iLm_Dialogues_Speedup);
						foreach (Collider2D collider in arrC2Ds_Dialogues_Speedup) {
							if (collider.gameObject != null && collider.gameObject.CompareTag("GUI_Gameplay_dialogue_speedup") && 
								!ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching()) {
								ScriptDialogue._inst.AccelerateText();
								ScriptTouchPointer.AknowledgeTouchUntilPressUp(ScriptDialogue._inst.gameObject);
							}
						}
					}

					// Answer tags 1, 2 and 3 map to TouchAnswer indices 0, 1 and 2. Each one
					// acknowledges the dialogue, plays the switch sound and ends the frame.
					if (ScriptDialogue._inst.status == ScriptDialogue.DialogueStatus.WaitingForAnswer) {
						Vector2 posDialogueAnswer = CurrentTouchWorldPos;
						int iLm_Dialogues_Answer = 1 << LayerMask.NameToLayer("GUI_Gameplay");
						Collider2D[] arrC2Ds_Dialogues_Answer = Physics2D.OverlapPointAll(new Vector2(posDialogueAnswer.x, posDialogueAnswer.y), iLm_Dialogues_Answer);
						foreach (Collider2D collider in arrC2Ds_Dialogues_Answer) {
							if (collider.gameObject != null && collider.gameObject.CompareTag("GUI_Gameplay_answer_1")) {
								ScriptTouchPointer.AknowledgeTouchUntilPressUp(ScriptDialogue._inst.gameObject);
								audioSource.PlayOneShot(soundSwitch, 0.5f);
								ScriptDialogue._inst.TouchAnswer(0);
								return;
							} else {
								if (collider.gameObject != null && collider.gameObject.CompareTag("GUI_Gameplay_answer_2")) {
									ScriptTouchPointer.AknowledgeTouchUntilPressUp(ScriptDialogue._inst.gameObject);
									audioSource.PlayOneShot(soundSwitch, 0.5f);
									ScriptDialogue._inst.TouchAnswer(1);
									return;
								} else {
									if (collider.gameObject != null && collider.gameObject.CompareTag("GUI_Gameplay_answer_3")) {
										ScriptTouchPointer.AknowledgeTouchUntilPressUp(ScriptDialogue._inst.gameObject);
										audioSource.PlayOneShot(soundSwitch, 0.5f);
										ScriptDialogue._inst.TouchAnswer(2);
										return;
									} 
								}
							}
						}

						// A touch on the BLOCK_UI collider while an answer is awaited ends the
						// frame, so touches on the answer panel do not reach the chests, buttons
						// or world behind it.
						posDialogueAnswer = CurrentTouchWorldPos;
						iLm_Dialogues_Answer = 1 << LayerMask.NameToLayer("GUI_Gameplay");
						arrC2Ds_Dialogues_Answer = Physics2D.OverlapPointAll(new Vector2(posDialogueAnswer.x, posDialogueAnswer.y), iLm_Dialogues_Answer);
						foreach (Collider2D collider in arrC2Ds_Dialogues_Answer) {
							if (collider.gameObject != null && collider.gameObject.CompareTag("GUI_Gameplay_answer_BLOCK_UI")) {
								return;
							}
						}
					}

				}



				// Chests on the WorldInteraction layer under the raw touch get onTouch. If one
				// reports that it took the touch, this object is acknowledged and the frame ends.
				if (!ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching()) {
					Vector2 posChest = CurrentTouchWorldPos;
					int iLm_Chest = 1 << LayerMask.NameToLayer("WorldInteraction");
					Collider2D[] arrC2Ds_Chest = Physics2D.OverlapPointAll(new Vector2(posChest.x, posChest.y), iLm_Chest);
					foreach (Collider2D collider in arrC2Ds_Chest) {
						ScriptChest sChest = collider.GetComponent<ScriptChest>();
						if (sChest != null) {
							sChest.onTouch(out stopTouchLogic);
							if (stopTouchLogic) {
								ScriptTouchPointer.AknowledgeTouchUntilPressUp(this.gameObject);
								return;
							}
						}
					}
				}


				// Attack-mode switch: the hero moves to the next weapon attack mode, any aimed
				// cripple shot is cleared unless the new mode is FATS, and the attack-mode GUI is
				// refreshed only when the mode slot actually changed. Both outcomes end the frame.
				if (!ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching()) {
					Vector2 pos = CurrentTouchWorldPos;
					int iLm_FATSValveSwitch = 1 << LayerMask.NameToLayer("GUI_Gameplay");
					Collider2D[] arrC2Ds_FATValve = Physics2D.OverlapPointAll(new Vector2(pos.x, pos.y), iLm_FATSValveSwitch);
					foreach (Collider2D collider in arrC2Ds_FATValve) {
						if (collider.gameObject != null && collider.gameObject.CompareTag("GUI_FATS_Switch")) {
							ScriptTouchPointer.AknowledgeTouchUntilPressUp(collider.gameObject);
							audioSource.PlayOneShot(soundSwitch, 0.5f);
							PlayerScript playerScript = GameManagerScript._inst._MainPlayer;
							int savedAtkModeSlot = playerScript.weaponAttackMode_Slot;
							playerScript.ChangeToNextWeaponAttackMode();
							if (playerScript.weaponAttackMode != WeaponAttackMode.FATS) {
								mainPlayer.has_cripple_shoot_activated = CrippleType.None;
							}
							if (savedAtkModeSlot == playerScript.weaponAttackMode_Slot) {
								return;
							}
							ScriptATKModeGUI._inst.Refresh();
							return;
						}
					}
				}


				// FATS and toolbar buttons, only while the wheel is down. Cancel closes the FATS
				// view. Hand, foot and eyes set the cripple type to Body, Legs and Eyes, schedule
				// a shot at the FATS target's position and close the view; the loop then moves to
				// the next collider instead of ending the frame.
				if (!ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching() && !Script_GUI_Gameplay_AgarraderaInicial.isUp) {
					Vector2 pos = CurrentTouchWorldPos;
					int iLm_FATSZoom = 1 << LayerMask.NameToLayer("GUI_Gameplay");
					Collider2D[] arrC2Ds_FATZoom = Physics2D.OverlapPointAll(new Vector2(pos.x, pos.y), iLm_FATSZoom);
					foreach (Collider2D collider in arrC2Ds_FATZoom) {
						if (collider.gameObject != null && collider.gameObject.CompareTag("GUI_FATS_Cancel")) {
							ScriptTouchPointer.AknowledgeTouchUntilPressUp(collider.gameObject);
							ScriptFATSGUI._inst.Finish();
							return;
						} else {
							if (collider.gameObject != null && (collider.gameObject.CompareTag("GUI_FATS_Hand") || 
								collider.gameObject.CompareTag("GUI_FATS_Foot") || collider.gameObject.CompareTag("GUI_FATS_Eyes"))) {
								ScriptTouchPointer.AknowledgeTouchUntilPressUp(collider.gameObject);

								if (collider.gameObject.CompareTag("GUI_FATS_Hand")) {
									mainPlayer.has_cripple_shoot_activated = CrippleType.Body;
								} else {
									if (collider.gameObject.CompareTag("GUI_FATS_Foot")) {
										mainPlayer.has_cripple_shoot_activated = CrippleType.Legs;
									} else {
										if (collider.gameObject.CompareTag("GUI_FATS_Eyes")) {
											mainPlayer.has_cripple_shoot_activated = CrippleType.Eyes;
										}
									}
								}
								ScheduleFireWeaponAccordingToEquippedWeapon(mainPlayer, ScriptFATSGUI._inst.target, ScriptFATSGUI._inst.target.transform.position);
								ScriptFATSGUI._inst.Finish();
								continue;
							}
						}

						// Nearest-exit button; it is ignored, and the frame ends, while the hero
						// has an action running.
						if (collider.gameObject != null && collider.gameObject.CompareTag("GUI_Btn_FindNearestExit")) {
							if (mainPlayer.IsActionOnGoing()) {
								return;
							}
							ScriptTouchPointer.AknowledgeTouchUntilPressUp(collider.gameObject);

							PlayerScript sMainPlayer = GameManagerScript._inst._MainPlayer;


							// Holds a plain distance; the nearest teleport point
							// by straight-line tile distance is picked. With no teleport points
							// the path goes to tile 0,0.
							float closestDist = float.MaxValue;
							Vector2 closestTPval = new Vector2();
							foreach (GameManagerScript.Teleport_Point teleportPoint in GameManagerScript.listTPoints) {
								Vector2 mainPlayerPos = new Vector2(sMainPlayer.VPosX, sMainPlayer.VPosY);
								Vector2 teleportPointCoords = new Vector2(teleportPoint.fromVirtualPos.x, teleportPoint.fromVirtualPos.y);
								float distBtwPlayerAndTPoint = (teleportPointCoords - mainPlayerPos).magnitude;
								if (distBtwPlayerAndTPoint < closestDist) {
									closestDist = distBtwPlayerAndTPoint;
									closestTPval = teleportPointCoords;
								}
							}
							TileManagerScript.pf.FindPath(sMainPlayer.VPosX, sMainPlayer.VPosY, (int)closestTPval.x, (int)closestTPval.y);
							int qOfEnemiesInScreenWhoHaveAggro = 0;
							foreach (PlayerScript eScript in ScreenManager.listEnemiesInScreen) {
								if (eScript.hasAggro) {
									qOfEnemiesInScreenWhoHaveAggro++;
								}
							}
							// Each Waypoint in TileManagerScript.pf.listWayHome is appended to the
							// hero's existing list. With more than one enemy on screen and at
							// least one with aggro, only the first is added: three enemies with
							// one aggroed adds a single waypoint, while a lone aggroed enemy still
							// lets every waypoint through.
							if (TileManagerScript.pf.success) {
								foreach (Waypoint wp in TileManagerScript.pf.listWayHome) {
									sMainPlayer.listDesiredWaypointsToMove.Add(wp);
									if (ScreenManager.listEnemiesInScreen.Count > 1 && qOfEnemiesInScreenWhoHaveAggro > 0) {
										break;
									}
								}
								if (!mainPlayer.IsActionOnGoing()) {
									sMainPlayer.ScheduleMovementBasedOnListDesiredwaypoints();
								}
							} else {
								GameManagerScript._inst.SpawnGameToast("Can't find a path to home...", Color.red, false, 2f);
							}
						} else {
							// Melee switch works as a toggle. With a weapon equipped, it is
							// remembered and unequipped. With none equipped, the remembered weapon
							// is equipped again; if none was remembered, the first inventory entry
							// whose wearType is Weapon is equipped, in dictionary enumeration
							// order.
							if (collider.gameObject != null && collider.gameObject.CompareTag("GUI_Btn_SwitchMeleeWep")) {
								ScriptTouchPointer.AknowledgeTouchUntilPressUp(collider.gameObject);
								PlayerScript sMainPlayer = GameManagerScript._inst._MainPlayer;

								if (sMainPlayer.IsEquipmentSlotOccupied(CalcSysBodyType.Weapon)) {
									mainPlayerLastEquippedWeapon = sMainPlayer.GetEquippedItem(CalcSysBodyType.Weapon);
									sMainPlayer.UnequipItem(mainPlayerLastEquippedWeapon);
								} else {
									if (mainPlayerLastEquippedWeapon != string.Empty) {
										sMainPlayer.EquipItem(mainPlayerLastEquippedWeapon);
									} else {
										Dictionary <string, int> dict = sMainPlayer.dicOfItems._TDictionary;
										foreach (var pair in dict) {
											GItemInfo sItemInfo = GClassLibrary.GetItemInfo(pair.Key);
											if (sItemInfo.wearType == CalcSysBodyType.Weapon) {
												sMainPlayer.EquipItem(sItemInfo.name);
												break;
											}
										}
									}
								}
							}
						}
					}
				}

				// Everything past here, including end turn, wheel, quick slots, attack and
				// movement, runs only while the FATS view is in Standby (not zoomed).
				if (ScriptFATSGUI._inst.zoomState != ScriptFATSGUI.ZoomState.Standby) {
					return;
				}
				// End turn removes the hero's remaining turns, shows "Skip" over the hero and ends
				// the frame. The eye button cycles the camera width through 4, 6, 8 and 12 tiles
				// and back to 4; any other current value becomes 0.
				if (!ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching()) {
					Vector2 posEndTurn = CurrentTouchWorldPos;
					int iLm_Btn_EndTurn = 1 << LayerMask.NameToLayer("GUI_Gameplay");
					Collider2D[] arrC2Ds_EndTurn = Physics2D.OverlapPointAll(new Vector2(posEndTurn.x, posEndTurn.y), iLm_Btn_EndTurn);
					foreach (Collider2D collider in arrC2Ds_EndTurn) {
						if (collider.gameObject != null && !Script_GUI_Gameplay_AgarraderaInicial.isUp) {
							if (collider.gameObject.CompareTag("GUI_EndTurn")) {
								audioSource.PlayOneShot(soundSwitch, 0.5f);
								TurnsManagerScript.RemoveTurnsIfAny(GameManagerScript._inst._MainPlayer);
								GameManagerScript._inst.SpawnMiniGameToast(GameManagerScript._inst._MainPlayer.gameObject, "Skip", Color.black);
								ScriptTouchPointer.AknowledgeTouchUntilPressUp(collider.gameObject);
								return;
							}
							if (collider.gameObject.CompareTag("GUI_EyeSwitchCamera")) {
								int nextZoomTiles = 0;
								switch (ScreenManager.qtyTilesForCameraWidthForZoom) {
								case 4:
									nextZoomTiles = 6;
									break;
								case 6:
									nextZoomTiles = 8;
									break;
								case 8:
									nextZoomTiles = 12;
									break;
								case 12:
									nextZoomTiles = 4;
									break;
								}
								ScreenManager.qtyTilesForCameraWidthForZoom = nextZoomTiles;
								ScriptTouchPointer.AknowledgeTouchUntilPressUp(collider.gameObject);
								return;
							}
						}
					}
				}

				// While dragging, the grabbed object follows the raw touch point and keeps its own
				// z, and no other routing runs.
				if (goForDragging != null) {
					goForDragging.transform.position = new Vector3(tP.x, tP.y, goForDragging.transform.position.z);
					// Nothing
				} else {
					switch (state) {

					case TouchManagerState.Gameplay:
						// Touching the upper part of the screen while the wheel is up and waiting
						// closes it, and the break leaves the whole Gameplay case for this frame.
						if (Script_GUI_Gameplay_AgarraderaInicial.isUp && Script_GUI_Gameplay_AgarraderaInicial._inst.state == Script_GUI_Gameplay_AgarraderaInicial.AgarraderaState.Waiting) {
							if (ScriptTouchPointer.IsTouching(goParteArribaPantallaDeJuego)) {
								if (!Script_GUI_Gameplay_AgarraderaInicial._inst.isThisAgarraderaBeingDragged) {
									Script_GUI_Gameplay_AgarraderaInicial._inst.SetAsClosingBola();
									break;
								}
							}
						}
						// A horizontal swipe wider than 10% of the screen rotates the waiting
						// wheel; a leftward swipe passes true.
						if (Script_GUI_Gameplay_AgarraderaInicial.isUp && Mathf.Abs(touchDeltaNotNormalized.x) > 0.1f) {
							if (Script_GUI_Gameplay_AgarraderaInicial._inst.state == Script_GUI_Gameplay_AgarraderaInicial.AgarraderaState.Waiting) {
								Script_GUI_Gameplay_AgarraderaInicial._inst.StartRotateBola((touchDeltaX < 0f));
							}
						}

						// Wheel colliders at the touched tile. The wheel handle starts a drag only
						// if it is not already being dragged, the hero has not moved since the
						// press began, and the touch is within the height limit of the reference
						// transform.
						int iLm = 1 << LayerMask.NameToLayer("GUI_Gameplay");
						Collider2D[] arrC2Ds_Gui = Physics2D.OverlapPointAll(new Vector2(worldPosX_FromVirPos, worldPosY_FromVirPos), iLm);
						foreach (Collider2D collider in arrC2Ds_Gui) {
							if (collider != null && collider.gameObject != null) {
								Script_GUI_Gameplay_AgarraderaInicial sAgarra = collider.gameObject.GetComponent<Script_GUI_Gameplay_AgarraderaInicial>();
								if (sAgarra != null) {
									if (!Script_GUI_Gameplay_AgarraderaInicial._inst.isThisAgarraderaBeingDragged && !HasMainPlayerMovedSinceTouch()) {
										if (touchPos.y <= transBolitaPreForStartInvDraggingReference.position.y + 5f) {
											sAgarra.StartDrag();
											return;
										}
									}
								}
							}
							if (collider.gameObject.CompareTag("GUI_Gameplay_AgarraderaInicial_Slot_Right")) {

							} else {
								if (collider.gameObject.CompareTag("GUI_Gameplay_AgarraderaInicial_Slot_Left")) {
									
								} else {
									// Holding the Slot_Up collider for more than 0.25 seconds
									// picks up the wheel's current item. World-map items are
									// refused with a toast and an acknowledgement. Any other item
									// starts a drag: it shrinks to 0.65, fades to 0.6 alpha, moves
									// to the GUI_Borders layer one order higher, and the grab
									// sound plays.
									if (collider.gameObject.CompareTag("GUI_Gameplay_AgarraderaInicial_Slot_Up")) {
										touchedSlotUpButtonSinceTouch = true;
										if (secondsTouching > 0.25f) {
											if (goForDragging == null) {
												if (Script_GUI_Gameplay_AgarraderaInicial._inst.state == Script_GUI_Gameplay_AgarraderaInicial.AgarraderaState.Waiting) {
													if (Script_GUI_Gameplay_AgarraderaInicial.isUp) {
														if (!Script_GUI_Gameplay_AgarraderaInicial._inst.isThisAgarraderaBeingDragged) {
															if (!ScriptTouchPointer.IsAknowledged(this.gameObject)) {
																string currentItemInCursor = Script_GUI_Gameplay_AgarraderaInicial.CurrentItemInCursor;
																GItemInfo gItemInfo = GClassLibrary.GetItemInfo(currentItemInCursor);
																if (gItemInfo.isWorldMapItem) {
																	GameManagerScript._inst.SpawnGameToast("This item is for World Map only.", Color.red, false, 2f);
																	ScriptTouchPointer.AknowledgeTouchUntilPressUp(this.gameObject);
																	return;
																}
																draggingObjectOriginalPos = collider.gameObject.transform.position;
																enableCustomItemInvBallDragOffForSlot = true;
																goForDragging = collider.gameObject;
																modScaleWhileDragging = true;
																modScaleWhileDrag_X = 0.65f;
																modScaleWhileDrag_Y = 0.65f;
																goForDragging.transform.localScale = new Vector3(modScaleWhileDrag_X, modScaleWhileDrag_Y);
																modAlphaCustomSlotSprForInvBolita = true;
																SpriteRenderer sprRendSprite = ScriptItemGrabbed._inst.srSprite;
																SpriteRenderer sprRendBg = ScriptItemGrabbed._inst.srSlotBg;
																sprRendSprite.color = new Color(sprRendSprite.color.r, sprRendSprite.color.g, sprRendSprite.color.b, 0.6f);
																sprRendBg.color = new Color(sprRendSprite.color.r, sprRendSprite.color.g, sprRendSprite.color.b, 0.6f);
																sprRendSprite.sortingLayerName = "GUI_Borders";
																sprRendBg.sortingLayerName = "GUI_Borders";
																modCustomPutLayerOrderBackForSpriteAndBgInSlots = true;
																sprRendSprite.sortingOrder = sprRendSprite.sortingOrder + 1;
																sprRendBg.sortingOrder = sprRendSprite.sortingOrder - 1;
																audioSource.PlayOneShot(grabSound, 1f);
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}

						// Quick-slot hotkeys are found on any layer at the touched tile. A hit
						// turns player input off until release and marks the slot; the same flag
						// marks the drop target at release.
						Collider2D[] arrC2Ds_UseItem_Hotkeys = Physics2D.OverlapPointAll(new Vector2(worldPosX_FromVirPos, worldPosY_FromVirPos));
						foreach (Collider2D collider in arrC2Ds_UseItem_Hotkeys) {
							if (collider != null && collider.gameObject != null) {
								if (collider.gameObject.CompareTag("GUI_Gameplay_BotLeft_ForUse")) {
									enablePlayerInput = false;
									enablePlayerInputAfterIsNoTouchingOnce = true;
									ScriptGameplayQuickSlot sQuickSlot = collider.gameObject.transform.parent.GetComponent<ScriptGameplayQuickSlot>();
									sQuickSlot.isBeingTouchedByGrababble = true;
								}
							}
						}

						// A marked slot that holds an item, has not been acknowledged and is not
						// being dragged over starts that item's usage mode. Acknowledging the slot
						// makes this happen once per press and, through the
						// AreAllQuickSlotsUnaknowledged check below, keeps the same press from
						// attacking.
						for (int i = 0, i2 = ScriptGameplayQuickSlot.QuantityOfQuickSlots; i < i2; ++i) {
							ScriptGameplayQuickSlot sQuickSlot = ScriptGameplayQuickSlot.Get(i);
							if (sQuickSlot.itemSet != "none" && sQuickSlot.itemSet != string.Empty && sQuickSlot.isBeingTouchedByGrababble && 
								!ScriptTouchPointer.IsAknowledged(sQuickSlot.gameObject) && !IsDragging) {
								GItemInfo sItemInfo = GClassLibrary.GetItemInfo(sQuickSlot.itemSet);
								pressingItemAtHotkey = sItemInfo.name;
								SetStateForItemUse(TouchManagerState.UsingUsageType, sItemInfo.itemUsageType);
								enablePlayerInput = false;
								enablePlayerInputAfterIsNoTouchingOnce = true;
								ScriptTouchPointer.AknowledgeTouchUntilPressUp(sQuickSlot.gameObject);
							}
						}

						// Two or more GUI_Gameplay colliders under the raw touch block both
						// attacking and moving for this frame.
						bool dontAllowAttackingBecauseTheresSomethingElseToTouch = false;
						Vector2 posGuiCheck = CurrentTouchWorldPos;
						int iLm_Gui = 1 << LayerMask.NameToLayer("GUI_Gameplay");
						Collider2D[] arrC2Ds_GuiCheck = Physics2D.OverlapPointAll(new Vector2(posGuiCheck.x, posGuiCheck.y), iLm_Gui);
						dontAllowAttackingBecauseTheresSomethingElseToTouch = arrC2Ds_GuiCheck.Length > 1;

						// Attacking and moving need, in this order: no cooldown, wheel down, no
						// extra GUI under the touch, no acknowledged quick slot, no acknowledged
						// selected target, an unacknowledged close button and player input
						// enabled. Attacks also need no action running.
						if (!mainPlayer.IsCD) {
							if (!Script_GUI_Gameplay_AgarraderaInicial.isUp) {
								if (!dontAllowAttackingBecauseTheresSomethingElseToTouch) {
									if (ScriptGameplayQuickSlot.AreAllQuickSlotsUnaknowledged()) {
										if (goSelectedTarget == null || !ScriptTouchPointer.IsAknowledged(goSelectedTarget)) {
											if (!ScriptTouchPointer.IsAknowledged(btnClose)) {
												if (enablePlayerInput) {
													if (!mainPlayer.IsActionOnGoing()) {
														// Each non-hero PlayerScript on the Enemies,
														// WorldInteraction or Destroyable layers at the
														// touched tile gets OnTouch. Objects with
														// attackOnTouch false are skipped, and the next
														// collider is tried.
														int iLm_Attackable = 1 << LayerMask.NameToLayer("Enemies") | 1 << LayerMask.NameToLayer("WorldInteraction") | 1 << LayerMask.NameToLayer("Destroyable");
														Collider2D[] arrC2Ds_Enemies = Physics2D.OverlapPointAll(new Vector2(worldPosX_FromVirPos, worldPosY_FromVirPos), iLm_Attackable);
														foreach (Collider2D collider in arrC2Ds_Enemies) {
															if (collider != null && collider.gameObject != null) {
																PlayerScript enemyTouched = collider.gameObject.GetComponent<PlayerScript>();
																if (enemyTouched != null && enemyTouched.gameObject != GameManagerScript._inst._MainPlayer.gameObject) {
																	if (enemyTouched) {

																		enemyTouched.OnTouch();
																		if (!enemyTouched.attackOnTouch) {
																			continue;
																		}

																		// Without enough action points for the current
																		// attack mode, a red toast shows the cost (unless a
																		// state toast already exists) and the frame ends.
																		// After that, in order: an adjacent slayable target
																		// is slain; in FATS mode with a weapon, a target
																		// whose calcSys.goRootAlt is inactive opens the FATS
																		// view once per press; otherwise a normal attack is
																		// scheduled at the raw touch point.
																		bool hasEnough_AP;
																		int APCost;
																		GBalancingLibrary.HasPlayerEnoughTurnsForAction(mainPlayer, mainPlayer.weaponAttackMode, out hasEnough_AP, out APCost);
																		if (!hasEnough_AP) {
																			if (gameToastForStateMessage == null) {
																				gameToastForStateMessage = GameManagerScript._inst.SpawnGameToast(LanguageHelper.GetText(LanguageTag.NotEnoughActionPoints) + " (" + APCost + ")", Color.red, false, 1.5f);
																			}
																			return;
																		}

																		int highestTileDist = mainPlayer.GetHighestTileDistInAxesToPlayer(enemyTouched);
																		if (enemyTouched.isSlayable && highestTileDist <= 1) {
																			mainPlayer.ScheduleSlayTarget(enemyTouched);
																			return;
																		} 
																		if (mainPlayer.IsEquipmentSlotOccupied(CalcSysBodyType.Weapon) && mainPlayer.weaponAttackMode == WeaponAttackMode.FATS) {
																			if (ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching()) {
																				return;
																			}
																			if (enemyTouched.calcSys.goRootAlt.activeSelf) {
																				GameManagerScript._inst.SpawnGameToast(LanguageHelper.GetText(LanguageTag.OnlyHumans), Color.red, false, 2f);
																				return;
																			}
																			ScriptTouchPointer.AknowledgeTouchUntilPressUp(base.gameObject);
																			ScriptFATSGUI._inst.StartFATS(enemyTouched);
																			SoundPlayerScript.Spawn_SoundPlayer_AsSFX(_inst.audioFATS, GameManagerScript._inst._MainPlayer.transform.position, 1f);
																			return;
																		} else {
																			ScheduleFireWeaponAccordingToEquippedWeapon(mainPlayer, enemyTouched, touchPos);
																			return;
																		}
																	} else {
																		break;
																	}
																}
															}
														}
													}

													// Movement, reached when no attack has ended the
													// frame; the loop runs once, for the hero. It also
													// needs: no hero action running while more than one
													// enemy is on screen, no acknowledged touch, the
													// wheel down and the hero's turn.
													for (int i = 0; i < 1; ++i) {
														PlayerScript pScript = null;
														if (i == 0) {
															pScript = GameManagerScript._inst._MainPlayer;
														} else {
															pScript = null;
														}


														if (!(!pScript.IsCD && 
														(!(ScreenManager.listEnemiesInScreen.Count > 1 && pScript.IsActionOnGoing())) && 
														enablePlayerInput && 
														!ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching() && 
														!Script_GUI_Gameplay_AgarraderaInicial.isUp && 
														TurnsManagerScript.IsItsTurn(mainPlayer))) {
															continue;
														}

														// With at most one enemy on screen, the old
														// waypoints are dropped, so each frame of the press
														// retargets to the tile now under the touch. With
														// more enemies the list is kept, and if any enemy
														// has aggro, only the first new waypoint is
														// appended.
														if (ScreenManager.listEnemiesInScreen.Count <= 1) {
															pScript.listDesiredWaypointsToMove.Clear();
														}
														TileManagerScript.pf.FindPath(pScript.VPosX, pScript.VPosY, virPosXFromTouch, virPosYFromTouch);
														int qOfEnemiesInScreenWhoHaveAggro = 0;
														foreach (PlayerScript eScript in ScreenManager.listEnemiesInScreen) {
															if (eScript.hasAggro) {
																qOfEnemiesInScreenWhoHaveAggro++;
															}
														}
														if (TileManagerScript.pf.success) {
															foreach (Waypoint wp in TileManagerScript.pf.listWayHome) {
																pScript.listDesiredWaypointsToMove.Add(wp);
																if (ScreenManager.listEnemiesInScreen.Count > 1 && qOfEnemiesInScreenWhoHaveAggro > 0) {
																	break;
																}
															}
															// Movement is scheduled only when no action is
															// running; otherwise the waypoints stay in the list.
															if (!mainPlayer.IsActionOnGoing()) {
																pScript.ScheduleMovementBasedOnListDesiredwaypoints();
															}
															
														}
													}
												}
											}
										}
									}
								}
							}
						}
						break;



					// Item-use routing while a hotkey item waits for its target.
					case TouchManagerState.UsingUsageType:
						switch (stateUsageType) {
						case GItemUsageType.InstantSelf:
							goSelectedTarget = null;
							SetStateForItemUse(TouchManagerState.WaitingForProcessing, stateUsageType);
							break;
				
						// Any collider tagged GUI_Gameplay_Cerrar cancels the choice and blocks
						// input until release. A touch on the close button while nothing is
						// acknowledged also cancels and removes the prompt. Otherwise the topmost
						// collider at the touched tile decides: a PlayerScript becomes the target
						// and the state moves to WaitingForProcessing; anything else shows
						// "impossible" and returns to Gameplay.
						case GItemUsageType.SelectAllyOrEnemy:
							Collider2D[] arrC2Ds_AllyOrEnmy = Physics2D.OverlapPointAll(new Vector2(worldPosX_FromVirPos, worldPosY_FromVirPos));
							foreach (Collider2D collider in arrC2Ds_AllyOrEnmy) {
								if (collider.gameObject != null) {
									if (collider.gameObject.CompareTag("GUI_Gameplay_Cerrar") && 
										!ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching()) {
										ScriptTouchPointer.AknowledgeTouchUntilPressUp(collider.gameObject);
										btnClose.SetActive(false);
										enablePlayerInput = false;
										enablePlayerInputAfterIsNoTouchingOnce = true;
										SetStateForItemUse(TouchManagerState.Gameplay, GItemUsageType.None);
										return;
									}
								}
							}
							if (ScriptTouchPointer.IsTouchingWhenNonHasAknowled(btnClose)) {
								btnClose.SetActive(false);
								gameToastForStateMessage.Kill();
								ScriptTouchPointer.AknowledgeTouchUntilPressUp(btnClose);
								SetStateForItemUse(TouchManagerState.Gameplay, GItemUsageType.None);
								return;
							}
							Collider2D topCollider = Physics2D.OverlapPoint(new Vector2(worldPosX_FromVirPos, worldPosY_FromVirPos));
							if (topCollider != null && topCollider.gameObject != null && !ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching()) {
								PlayerScript player = topCollider.gameObject.GetComponent<PlayerScript>();
								if (player != null) {
									goSelectedTarget = topCollider.gameObject;
									ScriptTouchPointer.AknowledgeTouchUntilPressUp(topCollider.gameObject);
									SetStateForItemUse(TouchManagerState.WaitingForProcessing, stateUsageType);
								} else {
									GameManagerScript._inst.SpawnGameToast(LanguageHelper.GetText(LanguageTag.ThatIsImpossible), Color.red, false, 2f);
									ScriptTouchPointer.AknowledgeTouchUntilPressUp(topCollider.gameObject);
									SetStateForItemUse(TouchManagerState.Gameplay, GItemUsageType.None);
								}
							}
							break;

						case GItemUsageType.SelectAllyOrSelf:
							break;
				
						case GItemUsageType.SelectEnemy:
							break;
				
						case GItemUsageType.SelectOpenDoor:
							break;
				
						case GItemUsageType.SelectWalkableTile:
							break;
				
						case GItemUsageType.SelectCover:
							break;
				
						case GItemUsageType.SelectNonWalkable:
							break;
				
						case GItemUsageType.SelectWall:
							break;
				
						// The close tag cancels the choice. Any other new press throws a frag
						// grenade at the raw touch point if the item has that behaviour, removes
						// the prompt, acknowledges the close button so the press goes no further,
						// redraws the slots and the wheel, and returns to Gameplay.
						case GItemUsageType.SelectAnywhere:
							if (!ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching()) {
								Vector2 closeTouch = CurrentTouchWorldPos;
								int iLm_Hotkey = 1 << LayerMask.NameToLayer("GUI_Gameplay");
								Collider2D[] arrC2Ds_Cerrar = Physics2D.OverlapPointAll(new Vector2(closeTouch.x, closeTouch.y), iLm_Hotkey);
								foreach (Collider2D collider in arrC2Ds_Cerrar) {
									if (collider.CompareTag("GUI_Gameplay_Cerrar")) {
										btnClose.SetActive(false);
										gameToastForStateMessage.Kill();
										SetStateForItemUse(TouchManagerState.Gameplay, GItemUsageType.None);
										ScriptTouchPointer.AknowledgeTouchUntilPressUp(btnClose);
										return;
									}	
								}
							}


							if (!ScriptTouchPointer.WasATouchAknowledgedSinceUserIsTouching()) {
								Vector2 throwPos = CurrentTouchWorldPos;
								GItemInfo sItemInfo = GClassLibrary.GetItemInfo(pressingItemAtHotkey);
								GItemUniqueBehaviour itemUniqueBehaviour = sItemInfo.itemUniqueBehaviour;
								if (itemUniqueBehaviour == GItemUniqueBehaviour.FragGrenade) {
									GameManagerScript._inst._MainPlayer.ThrowGrenade(throwPos, pressingItemAtHotkey);
								}
								gameToastForStateMessage.Kill();
								ScriptTouchPointer.AknowledgeTouchUntilPressUp(btnClose);
								UpdateAllQuickSlotsStuff();
								if (Script_GUI_Gameplay_AgarraderaInicial.isUp) {
									Script_GUI_Gameplay_AgarraderaInicial._inst.RefreshItemsSprites();
									Script_GUI_Gameplay_AgarraderaInicial.ShowCurrentSlotText();
								}
								SetStateForItemUse(TouchManagerState.Gameplay, GItemUsageType.None);
								return;
							}
							break;
						}
						break;
				


					default:
						break;
					}
				}
			}
		}

		if (hasJustBeenTouchedUp) {
			hasJustBeenTouchedUp = false;
		}
		return;
	}

	/// <summary>
	/// Marks a quick slot as empty with the "none" value and clears its icon and count label. The
	/// checks that read itemSet treat both "none" and the empty string as empty.
	/// </summary>
	public static void EmptyHotkeySlot(ScriptGameplayQuickSlot quickSlot) {
		quickSlot.itemSet = "none";
		quickSlot.leftBotItemSprite.sprite = null;
		quickSlot.leftBotItemText.text = string.Empty;
	}

	/// <summary>
	/// Redraws one quick slot from the hero's inventory: the icon, the label colour and a count
	/// such as "x3". A slot whose item count has reached 0 is emptied, so slots clear themselves
	/// when their item runs out.
	/// </summary>
	public void UpdateQuickslotItem(ScriptGameplayQuickSlot quickSlot) {
		if (quickSlot.itemSet == string.Empty || quickSlot.itemSet == "none") {
			EmptyHotkeySlot(quickSlot);
		} else {
			GItemInfo sItemInfo = GClassLibrary.GetItemInfo(quickSlot.itemSet);
			sItemInfo.SetSpriteIcon(quickSlot.leftBotItemSprite);
			quickSlot.leftBotItemText.color = sItemInfo.color;

			int itemAmount = GameManagerScript._inst._MainPlayer.GetItemCount(sItemInfo.name);
			if (itemAmount == 0) {
				EmptyHotkeySlot(quickSlot);
			} else {
				sItemInfo.SetSpriteIcon(quickSlot.leftBotItemSprite);
				quickSlot.leftBotItemText.text = "x" + itemAmount;
			}
		}
	}

	/// <summary>
	/// Redraws every quick slot. Called after item use, drops and grenade throws, since any of
	/// these can change item counts.
	/// </summary>
	void UpdateAllQuickSlotsStuff() {
		for (int i = 0, i2 = ScriptGameplayQuickSlot.QuantityOfQuickSlots; i < i2; ++i) {
			UpdateQuickslotItem(ScriptGameplayQuickSlot.Get(i));
		}
	}

	/// <summary>
	/// Schedules the hero's attack on a target according to the equipped weapon's type. Pistol,
	/// assault rifle and SMG aim at the target's transform position; missile, sniper rifle,
	/// flamethrower, bow and shotgun aim at worldPosTouch. Melee and bare hands need
	/// GetHighestTileDistInAxesToPlayer of at most 1; otherwise they show "too far away" and write
	/// it to the game log. Any other weapon type schedules nothing.
	/// </summary>
	private void ScheduleFireWeaponAccordingToEquippedWeapon(PlayerScript mainPlayer, PlayerScript enemyPlayerScript, Vector2 worldPosTouch) {
		Vector3 eCoords = enemyPlayerScript.transform.position;
		if (mainPlayer.IsEquipmentSlotOccupied(CalcSysBodyType.Weapon)) {
			string weaponName = mainPlayer.GetEquippedItem(CalcSysBodyType.Weapon);
			GWeaponType weaponType = GClassLibrary.GetItemInfo(weaponName).weaponType;
			switch (weaponType) {
			case GWeaponType.Melee:
				int highestTileDist = mainPlayer.GetHighestTileDistInAxesToPlayer(enemyPlayerScript);
				if (highestTileDist <= 1) {
					mainPlayer.ScheduleMeleeHit(enemyPlayerScript);
				} else {
					GameManagerScript._inst.SpawnMiniGameToast(mainPlayer.gameObject, LanguageHelper.GetText(LanguageTag.TooFarAway), Color.red);
					ScriptGameLog.Log(LanguageHelper.GetText(LanguageTag.YouTriedToMeleeAttackButItIsTooFarAway));
				}
				break;
			case GWeaponType.Pistol:
				mainPlayer.ScheduleFireSingleShot(eCoords.x, eCoords.y, enemyPlayerScript);
				break;
			case GWeaponType.AssaultRifle:
				mainPlayer.ScheduleFireAssaultRifle(eCoords.x, eCoords.y, enemyPlayerScript);
				break;
			case GWeaponType.SMG:
				mainPlayer.ScheduleFireSMG(eCoords.x, eCoords.y, enemyPlayerScript);
				break;
			case GWeaponType.Missile:
				mainPlayer.ScheduleFireSingleMissile(worldPosTouch.x, worldPosTouch.y, enemyPlayerScript);
				break;
			case GWeaponType.SniperRifle:
				mainPlayer.ScheduleFireSniperRifle(worldPosTouch.x, worldPosTouch.y, enemyPlayerScript);
				break;
			case GWeaponType.FlameThrower:
				mainPlayer.ScheduleTriggerFlameThrower(worldPosTouch.x, worldPosTouch.y, enemyPlayerScript);
				break;
			case GWeaponType.Bow:
				mainPlayer.ScheduleFireSingleArrow(worldPosTouch.x, worldPosTouch.y, enemyPlayerScript);
				break;
			case GWeaponType.Shotgun:
				mainPlayer.ScheduleFireSingleShot(worldPosTouch.x, worldPosTouch.y, enemyPlayerScript);
				break;
			default:
				break;
			}
		} else {
			int highestTileDist = mainPlayer.GetHighestTileDistInAxesToPlayer(enemyPlayerScript);
			if (highestTileDist <= 1) {
				mainPlayer.ScheduleMeleeHit(enemyPlayerScript);
			} else {
				GameManagerScript._inst.SpawnMiniGameToast(mainPlayer.gameObject, LanguageHelper.GetText(LanguageTag.TooFarAway), Color.red);
				ScriptGameLog.Log(LanguageHelper.GetText(LanguageTag.YouTriedToMeleeAttackButItIsTooFarAway));
			}
		}
	}

	/// <summary>
	/// Target picked in SelectAllyOrEnemy mode. The WaitingForProcessing step uses it, and the
	/// attack branch stands down while the press is acknowledged on it.
	/// </summary>
	GameObject goSelectedTarget;

	/// <summary>
	/// The single prompt or warning toast currently tracked. Update drops the reference once the
	/// toast's object is deactivated.
	/// </summary>
	ScriptGameToast gameToastForStateMessage;

	/// <summary>
	/// Global switch for attacks and movement. Hotkey and close-button presses turn it off, and the
	/// release block turns it back on through enablePlayerInputAfterIsNoTouchingOnce.
	/// </summary>
	public static bool enablePlayerInput = true;

	public enum HotkeySlot {
		BotLeft,
		BotRight,
		TopLeft,
		TopRight,
	}
}

/*
 * Tracks whether the UI is driven by mouse or gamepad and keeps Unity's UI input in step with that
 * choice. Update switches automatically: in mouse mode, any gamepad button or stick motion moves
 * to gamepad mode and selects the selectable nearest the cursor, and in gamepad mode, a cursor
 * move of at least 10 pixels switches back. A config override pins the type and stops automatic
 * switching. Each switch runs SetControllerType, which rebinds submit and cancel, shows or hides
 * the controller helper and raises OnControllerTypeChange. Most state is static, but Update, the
 * input module and the cursor baseline belong to the instance.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Rewired;
using Rewired.Integration.UnityUI;
using Sirenix.OdinInspector;
using Mechanicus.Config;
using Mechanicus.Config.Log;
using Mechanicus.UI;
using ZenveVik.AssetLibrary;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Input = UnityEngine.Input;
using ZenveVik.TimeManager;

namespace Mechanicus.Dungeon.Data.Libraries
{
	[ScriptExecution(-9999)]
	public class ControllerManager : AssetLibrary
	{
		#region Enums
		public enum CONTROLLER_TYPE
		{
			MOUSE, GAMEPAD
		}
		public enum ACTION { NONE, SUBMIT, CANCEL }
		#endregion

		#region AssetLibrary
		protected override void Initialize()
		{
			if(GameConfig.OVERRIDE_CONTROLLER_TYPE)
			{
				SetOverrideControllerType(GameConfig.OVERRIDED_CONTROLLER_TYPE);
			}
			else
			{
				SetControllerType(CONTROLLER_TYPE.MOUSE);
			}
		}

		private void SetControllerType(CONTROLLER_TYPE type)
		{
			// The type is stored before the ids are looked up because GetActionId goes through
			// GetGamepadType, which returns NONE while the type isn't GAMEPAD and no pad is
			// cached; submit and cancel then both map to action id 0.
			ControllerManager.type = type;
			standaloneInputModule.SubmitActionId = GetActionId(ACTION.SUBMIT);
			standaloneInputModule.CancelActionId = GetActionId(ACTION.CANCEL);
			if(null != controllerHelper)
			{
				// Under gamepad, the helper shows only if OpenControllerHelper marked it opened;
				// mouse mode hides it without clearing that flag, so it returns on the next switch
				// to gamepad.
				if (type == CONTROLLER_TYPE.GAMEPAD)
				{
					controllerHelper.gameObject.SetActive(controllerHelperIsOpened);
				}
				else
				{
					controllerHelper.gameObject.SetActive(false);
				}
			}
			if (null != OnControllerTypeChange) OnControllerTypeChange.Invoke(type);
		}
		public static void ClearControllerTypeChangeEvent()
		{
			OnControllerTypeChange = null;
		}
		public void SetOverrideControllerType(CONTROLLER_TYPE type)
		{
			// Storing the override first makes GetControllerType return it, and Update skips all
			// automatic switching while it is set.
			overridedType = type;
			SetControllerType(type);
			if(type == CONTROLLER_TYPE.GAMEPAD)
			{
				// A pinned gamepad turns off UI mouse input and hides the cursor; a pinned mouse
				// restores both.
				standaloneInputModule.allowMouseInput = false;
				standaloneInputModule.allowMouseInputIfTouchSupported = false;
				Cursor.visible = false;
			}
			if(type == CONTROLLER_TYPE.MOUSE)
			{
				standaloneInputModule.allowMouseInput = true;
				standaloneInputModule.allowMouseInputIfTouchSupported = true;
				Cursor.visible = true;
			}
		}
		#endregion

		#region Controller Helper
		public static void SetControllerHelper(ControllerHelper controllerHelper)
		{
			ControllerManager.controllerHelper = controllerHelper;
			// Passing null detaches the helper and clears the opened flag.
			if (null == controllerHelper)
			{
				controllerHelperIsOpened = false;
			}
			else
			{
				controllerHelper.Setup();
			}
		}
		public static void OpenControllerHelper(ControllerHelper.SKIN skin)
		{
			if (null == controllerHelper) return;
			controllerHelper.SetSkin(skin);
			// The skin is applied in either mode, but the helper opens visibly only under gamepad;
			// the opened flag is still set, so a later switch to gamepad shows it.
			if(GetControllerType() == CONTROLLER_TYPE.GAMEPAD)
			{
				controllerHelper.Open();
			}
			controllerHelperIsOpened = true;
		}
		public static void HideControllerHelper()
		{
			if (null == controllerHelper) return;
			// Unlike CloseControllerHelper, this keeps controllerHelperIsOpened, so a later switch
			// to gamepad activates the helper again.
			controllerHelper.Hide();
		}
		public static void CloseControllerHelper()
		{
			if (null == controllerHelper) return;
			controllerHelper.Close();
			controllerHelperIsOpened = false;
		}
		#endregion

		#region Events
		public static event Action<CONTROLLER_TYPE> OnControllerTypeChange;
		public static event Action<GameObject> OnGameObjectSelected;
		public static event Action<CONTROLLER_MAPPING> OnGamepadButtonDown;
		#endregion

		#region Getter Setter
		public static ControllerHelper ControllerHelper
		{
			get
			{
				return controllerHelper;
			}
		}
		public static Player Player
		{
			get
			{
				// Rewired player 0 is fetched the first time this is read after ReInput is ready;
				// before that the getter returns null.
				bool isMouse = player == null;
				if (isMouse && ReInput.isReady)
				{
					player = ReInput.players.GetPlayer(0);
				}
				return player;
			}
		}
		public static GAMEPAD_TYPE GetGamepadType()
		{
			// A detected pad type is cached on first success, and nothing in this class resets it,
			// so it is returned even after switching back to mouse; only without a cache does
			// mouse mode yield NONE.
			if(cachedGamepadType != GAMEPAD_TYPE.NONE) return cachedGamepadType;
			if (GetControllerType() != CONTROLLER_TYPE.GAMEPAD)
			{
				return GAMEPAD_TYPE.NONE;
			}
			// Missing player data or no active joystick falls back to XBOX without caching, so
			// detection is tried again on the next call.
			if (Player == null || Player.controllers == null) return GAMEPAD_TYPE.XBOX;
			Controller lastActiveController = Player.controllers.GetLastActiveController(ControllerType.Joystick);
			if (null == lastActiveController) return GAMEPAD_TYPE.XBOX;
			if (lastActiveController is Joystick)
			{
				Joystick joystick = lastActiveController as Joystick;
				// The hardware GUID is compared with the fields below: the Xbox One id gives XBOX,
				// any of the three DualShock ids gives PS4, and any other joystick is cached as
				// XBOX; SWITCH and UNKNOWN are never produced.
				if(joystick.hardwareTypeGuid == rewiredIdXboxOne) { cachedGamepadType = GAMEPAD_TYPE.XBOX; return GAMEPAD_TYPE.XBOX; }
				if(joystick.hardwareTypeGuid == rewiredIdSonyDualShock2 || joystick.hardwareTypeGuid == rewiredIdSonyDualShock3 || joystick.hardwareTypeGuid == rewiredIdSonyDualShock4) { cachedGamepadType = GAMEPAD_TYPE.PS4; return GAMEPAD_TYPE.PS4; }
				cachedGamepadType = GAMEPAD_TYPE.XBOX;
				return GAMEPAD_TYPE.XBOX;
			}
			return GAMEPAD_TYPE.XBOX;
		}
		public static int GetActionId(CONTROLLER_MAPPING controllerMapping)
		{
			// The enum value is used directly as the Rewired action id; for example,
			// LEFT_SHOULDER_1 gives 6.
			return (int)controllerMapping;
		}
		public static int GetActionId(ACTION action)
		{
			// The id depends on the detected pad type; an unmapped action or no pad type gives 0.
			return (int)ControllerManagerMapping.GetControllerMapping(action);
		}
		public static CONTROLLER_TYPE GetControllerType()
		{
			if (overridedType != null)
			{
				return (CONTROLLER_TYPE)overridedType;
			}
			return type;
		}
		public static void SetSelectedObject(GameObject go, int frameDelay = 0)
		{
			// Selection is skipped for a null target, a missing EventSystem or mouse mode;
			// clearing first makes the target get a fresh select even if it was already selected.
			if (EventSystem.current == null || null == go) return;
			if (GetControllerType() == CONTROLLER_TYPE.MOUSE) return;
			EventSystem.current.SetSelectedGameObject(null);
			// With frameDelay 0, the object is selected and OnGameObjectSelected is raised
			// immediately.
			if (frameDelay == 0)
			{
				EventSystem.current.SetSelectedGameObject(go);
				if (null != OnGameObjectSelected) OnGameObjectSelected.Invoke(go);
			}
			// Deferred path: TimeManager.Delay selects go after frameDelay and raises the event.
			TimeManager.Delay(frameDelay, () =>
			{
				EventSystem.current.SetSelectedGameObject(go);
				if (null != OnGameObjectSelected) OnGameObjectSelected.Invoke(go);
			});
		}
		#endregion

		#region UnityCallbacks
		private void Update()
		{
			if(GetControllerType() == CONTROLLER_TYPE.GAMEPAD) GamepadCustomEvent();
			// While an override is set, nothing switches automatically; a pinned gamepad still
			// gets auto-selection when nothing valid is selected.
			if (overridedType != null)
			{
				if (overridedType == CONTROLLER_TYPE.GAMEPAD && null != overridedType) CheckGamepadSelectItem();
				return;
			}
			// From mouse mode, this watches for gamepad activity; from gamepad mode, it watches
			// for mouse movement and ensures a selection only in frames where it didn't switch
			// back.
			if (GetControllerType() == CONTROLLER_TYPE.MOUSE)
			{
				CheckGamepad();
			}
			else
			{
				bool controllerChanged = CheckMouse();
				if(!controllerChanged)CheckGamepadSelectItem();
			}
		}
		#endregion

		#region CustomEvents
		private void GamepadCustomEvent()
		{
			if (!ReInput.isReady) return;
			if (Player == null) return;
			// Shoulder buttons use action ids 6 and 7, and each press raises OnGamepadButtonDown
			// with its mapping.
			if(Player.GetButtonDown(GetActionId(CONTROLLER_MAPPING.LEFT_SHOULDER_1))) { if (null != OnGamepadButtonDown) OnGamepadButtonDown.Invoke(CONTROLLER_MAPPING.LEFT_SHOULDER_1); }
			if(Player.GetButtonDown(GetActionId(CONTROLLER_MAPPING.RIGHT_SHOULDER_1))) { if (null != OnGamepadButtonDown) OnGamepadButtonDown.Invoke(CONTROLLER_MAPPING.RIGHT_SHOULDER_1); }
		}
		#endregion

		#region Methods
		private void CheckGamepad()
		{
			if (!ReInput.isReady) return;
			if (Player == null) return;
			// The axes checked are ids 0 (NONE, which shares its value with
			// LEFT_STICK_HORIZONTAL), 1, 12 and 11; any nonzero value or any button counts as
			// gamepad activity.
			bool jMoved = Player.GetAnyButton()
				|| Mathf.Abs(Player.GetAxis(GetActionId(CONTROLLER_MAPPING.NONE))) > 0
				|| Mathf.Abs(Player.GetAxis(GetActionId(CONTROLLER_MAPPING.LEFT_STICK_VERTICAL))) > 0
				|| Mathf.Abs(Player.GetAxis(GetActionId(CONTROLLER_MAPPING.RIGHT_STICK_HORIZONTAL))) > 0
				|| Mathf.Abs(Player.GetAxis(GetActionId(CONTROLLER_MAPPING.RIGHT_STICK_VERTICAL))) > 0;
			if (jMoved)
			{
				Cursor.visible = false;
				// The cursor position saved here is the baseline that CheckMouse later measures
				// movement against.
				mousePosition = UnityEngine.Input.mousePosition;
				standaloneInputModule.allowMouseInput = false;
				standaloneInputModule.allowMouseInputIfTouchSupported = false;
				Selectable selectable = null;
				if (Selectable.allSelectables != null && Selectable.allSelectables.Count > 0)
				{
					float minDistance = float.MaxValue;
					// Gamepad focus starts where the mouse was: with the cursor at (400,300), a
					// button at (410,300), 10 away, beats one at (400,350), 50 away.
					foreach(var select in GetAllSelectables())
					{
						if (!IsSelectableValid(select.gameObject)) continue;
						float distance = Vector3.Distance(UnityEngine.Input.mousePosition, RectTransformUtility.WorldToScreenPoint(null, select.transform.position));
						if(distance < minDistance)
						{
							minDistance = distance;
							selectable = select;
						}
					}
				}
				// The type switches before selecting because SetSelectedObject does nothing in
				// mouse mode.
				SetControllerType(CONTROLLER_TYPE.GAMEPAD);
				if (null != selectable)
				{
					SetSelectedObject(selectable.gameObject);
				}
			}
		}

		private void CheckGamepadSelectItem()
		{
			if (EventSystem.current == null) return;
			// Nothing happens while a valid object is selected; otherwise only stick movement, not
			// buttons, triggers AutoSelectObject.
			if (IsSelectableValid(EventSystem.current.currentSelectedGameObject))return;
			bool jMoved = Mathf.Abs(Player.GetAxis(GetActionId(CONTROLLER_MAPPING.NONE))) > 0
				|| Mathf.Abs(Player.GetAxis(GetActionId(CONTROLLER_MAPPING.LEFT_STICK_VERTICAL))) > 0
				|| Mathf.Abs(Player.GetAxis(GetActionId(CONTROLLER_MAPPING.RIGHT_STICK_HORIZONTAL))) > 0
				|| Mathf.Abs(Player.GetAxis(GetActionId(CONTROLLER_MAPPING.RIGHT_STICK_VERTICAL))) > 0;
			if (jMoved)
			{
				AutoSelectObject();
			}
		}
		/// <summary>
		/// An object is valid when it has a Selectable that is interactable and whose navigation
		/// mode isn't None; null is invalid.
		/// </summary>
		public static bool IsSelectableValid(GameObject go)
		{
			if (null == go) return false;
			var select = go.GetComponent<Selectable>();
			if (null == select) return false;
			if (!select.interactable || select.navigation.mode == Navigation.Mode.None) return false;
			return true;
		}
		private bool CheckMouse()
		{
			// The cursor must move at least 10 pixels from the saved baseline; for example, going
			// from (100,100) to (106,108) is exactly 10 and switches to mouse.
			bool isMouseMoved = Vector3.Distance(mousePosition, UnityEngine.Input.mousePosition) >= 10f;
			if (isMouseMoved)
			{
				Cursor.visible = true;
				standaloneInputModule.allowMouseInput = true;
				standaloneInputModule.allowMouseInputIfTouchSupported = true;

				SetControllerType(CONTROLLER_TYPE.MOUSE);
				// Returning true tells Update to skip auto-selection in this frame.
				return true;
			}
			return false;
		}

		public static void AutoSelectObject()
		{
			// Picks the first valid selectable in GetAllSelectables order, which is the last one
			// in Selectable.allSelectables; does nothing outside gamepad mode or when no
			// selectable is valid.
			if (GetControllerType() != CONTROLLER_TYPE.GAMEPAD) return;
			if (Selectable.allSelectables != null && Selectable.allSelectables.Count > 0)
			{
				foreach (var select in GetAllSelectables())
				{
					if (!IsSelectableValid(select.gameObject)) continue;
					SetSelectedObject(select.gameObject);
					return;
				}
			}
		}

		public static IEnumerable<Selectable> GetAllSelectables()
		{
			// The list can change between lazy yields, so each index is checked against the
			// current count and skipped once the list has shrunk below it.
			for (int i = Selectable.allSelectables.Count-1; i >= 0; i--)
			{
				if (i < 0 || i >= Selectable.allSelectables.Count) continue;
				yield return Selectable.allSelectables[i];
			}
		}

		#endregion

		#region Fields
		private static Guid rewiredIdXboxOne = new Guid("19002688-7406-4f4a-8340-8d25335406c8");
		private static Guid rewiredIdSonyDualShock2 = new Guid("c3ad3cad-c7cf-4ca8-8c2e-e3df8d9960bb");
		private static Guid rewiredIdSonyDualShock3 = new Guid("71dfe6c8-9e81-428f-a58e-c7e664b7fbed");
		private static Guid rewiredIdSonyDualShock4 = new Guid("cd9718bf-a87a-44bc-8716-60a0def28a9f");


		/// <summary>
		/// NONE means no pad type has been detected yet.
		/// </summary>
		private static GAMEPAD_TYPE cachedGamepadType = GAMEPAD_TYPE.NONE;

		public enum GAMEPAD_TYPE
		{
			NONE, XBOX, PS4, SWITCH, UNKNOWN
		}
		/// <summary>
		/// The values are Rewired action ids, not enum positions; NONE and LEFT_STICK_HORIZONTAL
		/// share 0, so they name the same action.
		/// </summary>
		public enum CONTROLLER_MAPPING
		{
			NONE = 0,
			LEFT_STICK_HORIZONTAL = 0,
			LEFT_STICK_VERTICAL = 1,
			LEFT_STICK_BUTTON = 15,
			RIGHT_STICK_HORIZONTAL = 12,
			RIGHT_STICK_VERTICAL = 11,
			RIGHT_STICK_BUTTON = 16,
			ACTION_BOTTOM_ROW_1 = 2,
			ACTION_BOTTOM_ROW_2 = 3,
			ACTION_TOP_ROW_1 = 4,
			ACTION_TOP_ROW_2 = 5,
			LEFT_SHOULDER_1 = 6,
			LEFT_SHOULDER_2 = 8,
			RIGHT_SHOULDER_1 = 7,
			RIGHT_SHOULDER_2 = 9,
			CENTER_1 = 13,
			CENTER_2 = 14,
			DPAD_UP = 17,
			DPAD_DOWN = 18,
			DPAD_LEFT = 19,
			DPAD_RIGHT = 20,
		}
		[SerializeField] private RewiredStandaloneInputModule standaloneInputModule;
		private static ControllerHelper controllerHelper;
		/// <summary>
		/// Remembers that the helper should show in gamepad mode, even while it is hidden under the
		/// mouse.
		/// </summary>
		private static bool controllerHelperIsOpened;
		[ReadOnly][ShowInInspector]private static Player player;
		[ReadOnly][ShowInInspector]private static CONTROLLER_TYPE type = CONTROLLER_TYPE.MOUSE;
		/// <summary>
		/// Null means automatic switching; a value pins the type.
		/// </summary>
		[ReadOnly][ShowInInspector]private static CONTROLLER_TYPE? overridedType = null;
		[ReadOnly][ShowInInspector]private Vector3 mousePosition;
		#endregion
	}
}

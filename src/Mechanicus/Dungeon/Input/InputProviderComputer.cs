/*
 * Turns the raw mouse, keyboard and optional gamepad state into named input events each time
 * ProvideInput runs, using the hooks inherited from InputProvider. Each pass first works out once
 * whether the pointer is over an object on the UI layer. That flag goes with almost every keyboard
 * and mouse event. Configurable keys are looked up through GameConfigKeyBinding on every pass,
 * while Tab, Escape, Shift and the keypad keys are fixed. Init must run before the first pass,
 * because the UI test reuses the result list it creates.
 */
using ZenveVik.Inputs;
using Mechanicus.Config;
using Mechanicus.Dungeon.Data.Libraries;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Mechanicus.Dungeon.Input {
  public class InputProviderComputer : InputProvider {
    /// <summary>
    /// Layer name matched against each raycast hit; LayerMask.NameToLayer returns -1 when no layer
    /// has this name, so no hit can match and the pointer never counts as over UI.
    /// </summary>
    private const string UI_LAYER_NAME = "UI";

    /// <summary>
    /// Built on first need by GetPointerData and kept for later passes; only its position is
    /// updated each frame.
    /// </summary>
    private PointerEventData pointer;
    /// <summary>
    /// Reused for every raycast so the hit list is cleared rather than reallocated each frame;
    /// stays null until Init runs.
    /// </summary>
    private List<RaycastResult> raycastResults;

    public override void Init() {
      // HasOverUiObject calls Clear on this list with no null check, so skipping Init makes the
      // first pass throw once an EventSystem exists.
      raycastResults = new List<RaycastResult>();
    }

    /// <summary>
    /// Creates the pointer only once, and only when an EventSystem is active; if none exists the
    /// field stays null and the next call tries again.
    /// </summary>
    private void GetPointerData() {
      if (pointer != null)
        return;

      if (EventSystem.current == null) {
        return;
      }

      pointer = new PointerEventData(EventSystem.current);
    }

    /// <summary>
    /// Computes the over-UI flag once, so every event in one pass shares the same value even if the
    /// pointer moves mid-pass. BEFORE_UPDATE and UPDATE open the pass and AFTER_UPDATE closes it,
    /// bracketing all input events of this pass.
    /// </summary>
    protected override void ProvideInput() {
      bool triggerUiAction = HasOverUiObject();
      TriggerInputAction(InputEnum.RAW.BEFORE_UPDATE, triggerUiAction);
      TriggerInputAction(InputEnum.RAW.UPDATE, triggerUiAction);

      // Mouse buttons 0, 1 and 2 are left, right and middle. On the frame a button is pressed both
      // GetMouseButtonDown and GetMouseButton are true, so LEFT_CLICK_DOWN fires and then
      // LEFT_CLICK in the same pass; LEFT_CLICK keeps firing on every following frame while held,
      // and LEFT_CLICK_UP fires once on release.
      if (UnityEngine.Input.GetMouseButtonDown(0))
        TriggerInputAction(InputEnum.RAW.LEFT_CLICK_DOWN, triggerUiAction);
      if (UnityEngine.Input.GetMouseButton(0))
        TriggerInputAction(InputEnum.RAW.LEFT_CLICK, triggerUiAction);
      if (UnityEngine.Input.GetMouseButtonUp(0))
        TriggerInputAction(InputEnum.RAW.LEFT_CLICK_UP, triggerUiAction);

      if (UnityEngine.Input.GetMouseButtonDown(1))
        TriggerInputAction(InputEnum.RAW.RIGHT_CLICK_DOWN, triggerUiAction);
      if (UnityEngine.Input.GetMouseButton(1))
        TriggerInputAction(InputEnum.RAW.RIGHT_CLICK, triggerUiAction);
      if (UnityEngine.Input.GetMouseButtonUp(1))
        TriggerInputAction(InputEnum.RAW.RIGHT_CLICK_UP, triggerUiAction);

      if (UnityEngine.Input.GetMouseButtonDown(2))
        TriggerInputAction(InputEnum.RAW.MIDDLE_CLICK_DOWN, triggerUiAction);
      if (UnityEngine.Input.GetMouseButton(2))
        TriggerInputAction(InputEnum.RAW.MIDDLE_CLICK, triggerUiAction);
      if (UnityEngine.Input.GetMouseButtonUp(2))
        TriggerInputAction(InputEnum.RAW.MIDDLE_CLICK_UP, triggerUiAction);

      // Panning uses GetKey, so it fires on every frame the bound key is held; holding two pan
      // keys, such as up and right, sends both events in the same pass.
      if (UnityEngine.Input.GetKey(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.PanCameraUp)))
        TriggerInputAction(InputEnum.RAW.CAMERA_PAN_UP, triggerUiAction);
      if (UnityEngine.Input.GetKey(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.PanCameraDown)))
        TriggerInputAction(InputEnum.RAW.CAMERA_PAN_DOWN, triggerUiAction);
      if (UnityEngine.Input.GetKey(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.PanCameraRight)))
        TriggerInputAction(InputEnum.RAW.CAMERA_PAN_RIGHT, triggerUiAction);
      if (UnityEngine.Input.GetKey(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.PanCameraLeft)))
        TriggerInputAction(InputEnum.RAW.CAMERA_PAN_LEFT, triggerUiAction);

      // Rotation uses GetKeyDown, so one press gives a single rotate event however long the key
      // stays down.
      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.RotateCameraRight)))
        TriggerInputAction(InputEnum.RAW.CAMERA_ROTATE_POSITIVE, triggerUiAction);
      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.RotateCameraLeft)))
        TriggerInputAction(InputEnum.RAW.CAMERA_ROTATE_NEGATIVE, triggerUiAction);

      // Noosphere sends separate press and release events, so listeners can track how long the
      // bound key is held.
      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionNoosphere)))
        TriggerInputAction(InputEnum.RAW.NOOSPHERE_DOWN, triggerUiAction);
      if (UnityEngine.Input.GetKeyUp(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionNoosphere)))
        TriggerInputAction(InputEnum.RAW.NOOSPHERE_UP, triggerUiAction);

      // Tab and Escape are fixed key codes and do not go through the configurable bindings.
      if (UnityEngine.Input.GetKeyDown(KeyCode.Tab))
        TriggerInputAction(InputEnum.RAW.KEY_TAB_DOWN, triggerUiAction);

      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionDelayEndTurn)))
        TriggerInputAction(InputEnum.RAW.DELAY_END_TURN, triggerUiAction);

      if (UnityEngine.Input.GetKeyDown(KeyCode.Escape))
        TriggerInputAction(InputEnum.RAW.KEY_ESCAPE_DOWN, triggerUiAction);
      if (UnityEngine.Input.GetKeyUp(KeyCode.Escape))
        TriggerInputAction(InputEnum.RAW.KEY_ESCAPE_UP, triggerUiAction);

      // Keypad plus and minus are read with GetKey, so they repeat on every frame while held.
      if (UnityEngine.Input.GetKey(KeyCode.KeypadPlus))
        TriggerInputAction(InputEnum.RAW.KEY_KEYPAD_PLUS, triggerUiAction);
      if (UnityEngine.Input.GetKey(KeyCode.KeypadMinus))
        TriggerInputAction(InputEnum.RAW.KEY_KEYPAD_MINUS, triggerUiAction);

      // The three event options, the skills, attacks, servo skull, backpack and mechadendrite
      // actions all use GetKeyDown and fire once per press of their bound key.
      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionEventOption1)))
        TriggerInputAction(InputEnum.RAW.ACTION_EVENT_1, triggerUiAction);
      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionEventOption2)))
        TriggerInputAction(InputEnum.RAW.ACTION_EVENT_2, triggerUiAction);
      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionEventOption3)))
        TriggerInputAction(InputEnum.RAW.ACTION_EVENT_3, triggerUiAction);

      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionSkill2)))
        TriggerInputAction(InputEnum.RAW.ACTION_SKILL_2, triggerUiAction);
      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionAttackMelee)))
        TriggerInputAction(InputEnum.RAW.ACTION_MELEE, triggerUiAction);
      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionAttackRange1)))
        TriggerInputAction(InputEnum.RAW.ACTION_RANGE_1, triggerUiAction);
      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionAttackRange2)))
        TriggerInputAction(InputEnum.RAW.ACTION_RANGE_2, triggerUiAction);

      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionServoSkull)))
        TriggerInputAction(InputEnum.RAW.ACTION_SERVOSKULL, triggerUiAction);

      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionBackpack1)))
        TriggerInputAction(InputEnum.RAW.ACTION_BACKPACK_1, triggerUiAction);

      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionBackpack2)))
        TriggerInputAction(InputEnum.RAW.ACTION_BACKPACK_2, triggerUiAction);


      // These keys are looked up under the ActionMechadentrite names but send the
      // ACTION_MECHADENDRITE events.
      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionMechadentrite1)))
        TriggerInputAction(InputEnum.RAW.ACTION_MECHADENDRITE_1, triggerUiAction);
      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionMechadentrite2)))
        TriggerInputAction(InputEnum.RAW.ACTION_MECHADENDRITE_2, triggerUiAction);

      if (UnityEngine.Input.GetKeyDown(GameConfigKeyBinding.Get(GameConfigKeyBinding.GameAction.ActionSkill1)))
        TriggerInputAction(InputEnum.RAW.ACTION_SKILL_1, triggerUiAction);

      // Either Shift key counts. Pressing the right Shift while the left one is already held still
      // meets GetKeyDown, so KEY_SHIFT_DOWN fires again. KEY_SHIFT then keeps firing on every
      // frame while either key stays held.
      if (UnityEngine.Input.GetKeyDown(KeyCode.LeftShift) || UnityEngine.Input.GetKeyDown(KeyCode.RightShift))
        TriggerInputAction(InputEnum.RAW.KEY_SHIFT_DOWN, triggerUiAction);
      if (UnityEngine.Input.GetKey(KeyCode.LeftShift) || UnityEngine.Input.GetKey(KeyCode.RightShift))
        TriggerInputAction(InputEnum.RAW.KEY_SHIFT, triggerUiAction);
      if (UnityEngine.Input.GetKeyUp(KeyCode.LeftShift) || UnityEngine.Input.GetKeyUp(KeyCode.RightShift))
        TriggerInputAction(InputEnum.RAW.KEY_SHIFT_UP, triggerUiAction);

      // Mouse position is sent on every pass, moved or not, as screen-pixel coordinates read from
      // Input.mousePosition.
      TriggerInputRange(InputEnum.RAW.MOUSE_POSITION_X, UnityEngine.Input.mousePosition.x, triggerUiAction);
      TriggerInputRange(InputEnum.RAW.MOUSE_POSITION_Y, UnityEngine.Input.mousePosition.y, triggerUiAction);
      // Scroll is sent every pass, including 0 when the wheel is idle, and this call passes no
      // over-UI flag, unlike the mouse position calls above.
      TriggerInputRange(InputEnum.RAW.SCROLL, UnityEngine.Input.GetAxis("Mouse ScrollWheel"));

      // Gamepad events are read only when a controller player exists and the active controller
      // type is GAMEPAD. The stick axes are sent on every such pass. None of the gamepad events in
      // this block pass the over-UI flag.
      if (ControllerManager.Player != null && ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD) {
        TriggerInputRange(InputEnum.RAW.LEFT_STICK_POSITION_HORIZONTAL, ControllerManager.Player.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.NONE)));
        TriggerInputRange(InputEnum.RAW.LEFT_STICK_POSITION_VERTICAL, ControllerManager.Player.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.LEFT_STICK_VERTICAL)));
        TriggerInputRange(InputEnum.RAW.RIGHT_STICK_POSITION_HORIZONTAL, ControllerManager.Player.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.RIGHT_STICK_HORIZONTAL)));
        TriggerInputRange(InputEnum.RAW.RIGHT_STICK_POSITION_VERTICAL, ControllerManager.Player.GetAxis(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.RIGHT_STICK_VERTICAL)));

        // Face and shoulder buttons send a press event and a separate release event with the _UP
        // suffix, so listeners can tell holds from taps.
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_1)))
          TriggerInputAction(InputEnum.RAW.ACTION_BOTTOM_ROW_1);
        if (ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_1)))
          TriggerInputAction(InputEnum.RAW.ACTION_BOTTOM_ROW_1_UP);
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_2)))
          TriggerInputAction(InputEnum.RAW.ACTION_BOTTOM_ROW_2);
        if (ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.ACTION_BOTTOM_ROW_2)))
          TriggerInputAction(InputEnum.RAW.ACTION_BOTTOM_ROW_2_UP);

        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.ACTION_TOP_ROW_1)))
          TriggerInputAction(InputEnum.RAW.ACTION_TOP_ROW_1);
        if (ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.ACTION_TOP_ROW_1)))
          TriggerInputAction(InputEnum.RAW.ACTION_TOP_ROW_1_UP);
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.ACTION_TOP_ROW_2)))
          TriggerInputAction(InputEnum.RAW.ACTION_TOP_ROW_2);
        if (ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.ACTION_TOP_ROW_2)))
          TriggerInputAction(InputEnum.RAW.ACTION_TOP_ROW_2_UP);

        // The center buttons send only a press event, with no matching release.
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.CENTER_1)))
          TriggerInputAction(InputEnum.RAW.CENTER_1);
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.CENTER_2)))
          TriggerInputAction(InputEnum.RAW.CENTER_2);
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1)))
          TriggerInputAction(InputEnum.RAW.LEFT_SHOULDER_1);
        if (ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1)))
          TriggerInputAction(InputEnum.RAW.LEFT_SHOULDER_1_UP);
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_2)))
          TriggerInputAction(InputEnum.RAW.LEFT_SHOULDER_2);
        if (ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_2)))
          TriggerInputAction(InputEnum.RAW.LEFT_SHOULDER_2_UP);
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1)))
          TriggerInputAction(InputEnum.RAW.RIGHT_SHOULDER_1);
        if (ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1)))
          TriggerInputAction(InputEnum.RAW.RIGHT_SHOULDER_1_UP);
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_2)))
          TriggerInputAction(InputEnum.RAW.RIGHT_SHOULDER_2);
        if (ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_2)))
          TriggerInputAction(InputEnum.RAW.RIGHT_SHOULDER_2_UP);

        // D-pad directions react only to GetButtonDown, so holding a direction gives one event and
        // no repeat.
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.DPAD_UP)))
          TriggerInputAction(InputEnum.RAW.DPAD_UP);
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.DPAD_DOWN)))
          TriggerInputAction(InputEnum.RAW.DPAD_DOWN);
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.DPAD_LEFT)))
          TriggerInputAction(InputEnum.RAW.DPAD_LEFT);
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.CONTROLLER_MAPPING.DPAD_RIGHT)))
          TriggerInputAction(InputEnum.RAW.DPAD_RIGHT);

        // Submit and cancel are looked up through ControllerManager.ACTION, not CONTROLLER_MAPPING
        // like the buttons above, and each sends a press and a release event.
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.ACTION.SUBMIT)))
          TriggerInputAction(InputEnum.RAW.SUBMIT);
        if (ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.ACTION.SUBMIT)))
          TriggerInputAction(InputEnum.RAW.SUBMIT_UP);
        if (ControllerManager.Player.GetButtonDown(ControllerManager.GetActionId(ControllerManager.ACTION.CANCEL)))
          TriggerInputAction(InputEnum.RAW.CANCEL);
        if (ControllerManager.Player.GetButtonUp(ControllerManager.GetActionId(ControllerManager.ACTION.CANCEL)))
          TriggerInputAction(InputEnum.RAW.CANCEL_UP);
      }

      // Sent last, after every other event of this pass.
      TriggerInputAction(InputEnum.RAW.AFTER_UPDATE, triggerUiAction);
    }

    /// <summary>
    /// Returns true when any raycast hit under the mouse lies on the UI layer. It returns false
    /// when no EventSystem exists, when nothing is hit, or when the layer name is unknown. For
    /// example, hits on a world object and then a UI panel return true as soon as the panel is
    /// checked.
    /// </summary>
    private bool HasOverUiObject() {
      GetPointerData();

      if (pointer == null)
        return false;

      // The cached pointer keeps its last position, so it must be moved to the current mouse
      // position before each raycast.
      pointer.position = UnityEngine.Input.mousePosition;

      // RaycastAll adds its hits to the list, so it is cleared first so that old hits are not
      // checked again.
      raycastResults.Clear();
      EventSystem.current.RaycastAll(pointer, raycastResults);

      foreach (RaycastResult raycastResult in raycastResults) {
        // NameToLayer is looked up again for every hit; any single UI-layer hit is enough to
        // return true, whatever order the hits come in.
        if (raycastResult.gameObject.layer == LayerMask.NameToLayer(UI_LAYER_NAME))
          return true;
      }

      return false;
    }
  }
}

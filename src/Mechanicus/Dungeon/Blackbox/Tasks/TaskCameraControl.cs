/*
 * Lets the player move a dungeon camera by mouse drag, gamepad sticks, on-screen buttons, arrow
 * events, scrolling and screen-border hovering, with every change applied through one
 * CameraContainer. Activate queues a camera input-context step, hands the container and
 * virtual-position speed to the static gamepad interpreter, and subscribes the handlers.
 * Deactivate removes them, unhooks any live drag and hides the gamepad cursor. The Set* builders
 * flip disable flags that the handlers check before acting. Mouse drag is split in two: the drag
 * callback only records screen positions, while the per-frame update turns them into floor points,
 * translates the camera and keeps gliding after release through an inertia ramp.
 */
using ZenveVik.Engine3D;
using ZenveVik.Inputs;
using Mechanicus.Dungeon.Config;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
	public class TaskCameraControl : Task, ITaskSubSingle {
		private CameraContainer cameraContainer;
		/// <summary>
		/// isDragging is true from a drag start that passed the disableMove check until drag end;
		/// it lets inertia build in OnUpdate and blocks the arrow and border moves meanwhile.
		/// </summary>
		private bool disableMove, disableMoveGamepad, disableRotation, disableZoom, isDragging;

		/// <summary>
		/// Cap for inertiaRamp and the divisor that turns the ramp into a fraction; it is set to
		/// INERTIA_DELAY_MIN at each drag start.
		/// </summary>
		private float inertiaMaxCurrent;
		private const float INERTIA_DELAY_MIN = 0.25f;
		private const float INERTIA_DELAY_MAX = 0.5f;
		/// <summary>
		/// Extra world distance per frame along the last drag direction when the ramp is full; it
		/// is also passed to ZoomBy.
		/// </summary>
		private const float INERTIA_DISTANCE_MAX = 0.1f;

		private Vector2 cursorPos;
		/// <summary>
		/// Floor points from the last converted screen positions; they are nullable because
		/// ScreenToWorldPointFloor returns Vector3?, and OnUpdate moves the camera only while both
		/// are set.
		/// </summary>
		private Vector3?	cursorPosWorld;

		private Vector2 lastCursorPos;
		private Vector3? lastCursorPosWorld;

		/// <summary>
		/// Set by OnDraggingMove when either screen position changed, and cleared by OnUpdate once
		/// both floor points exist.
		/// </summary>
		private bool recalculateWorldPositions;

		private bool showGamepadCursor;
		private float inertiaRamp;

		/// <summary>
		/// 2 while the gamepad cursor is shown and 0 after it is hidden; it is passed to
		/// cameraContainer.Follow.
		/// </summary>
		private float gamepadFollowTolerance;
		private Vector2 gamepadVirtualPositionSpeed;

		public TaskCameraControl(CameraContainer cameraContainer) {
			this.cameraContainer = cameraContainer;
		}

		public TaskCameraControl SetGamepadVirtualPositionSpeed(Vector2 value) {
			gamepadVirtualPositionSpeed = value;
			return this;
		}

		public TaskCameraControl SetActiveMove(bool value) {
			disableMove = !value;
			return this;
		}

		public TaskCameraControl SetActiveMoveGamepad(bool value) {
			disableMoveGamepad = !value;
			return this;
		}

		public TaskCameraControl SetActiveRotation(bool value) {
			disableRotation = !value;
			return this;
		}

		public TaskCameraControl SetActiveZoom(bool value) {
			disableZoom = !value;
			return this;
		}

		public TaskCameraControl SetShowGamepadCursor(bool value, HUD.HUDGamepadCursor.STATE state) {
			// The flag must be set first, because ShowGamepadCursor returns early while it is
			// false.
			showGamepadCursor = value;
			if (showGamepadCursor) {
				ShowGamepadCursor(state);
			} else {
				HideGamepadCursor();
			}
			return this;
		}

		public override System.Collections.IEnumerator Execute() {
			yield break;
		}

		void ITaskActive.Activate() {
			// The camera has a slot of its own, beside the context of the running task, so the
			// player can move it whatever the task listens to.
			AppendStep(new Timelines.StepInputContext<Input.InputContextControlCamera>(InputType.Joystick));

			// These are static members, so the values set here are shared with every reader of the
			// gamepad interpreter.
			Input.InputInterpreterGamepadCamera.cameraContainer = cameraContainer;
			Input.InputInterpreterGamepadCamera.gamepadVirtualPositionSpeed = gamepadVirtualPositionSpeed;

			Data.Libraries.ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
			// Called once directly so the cursor matches the controller already in use, not only
			// after a later change.
			OnControllerTypeChange(Data.Libraries.ControllerManager.GetControllerType());
			// Mouse.
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterCameraDragAndDrop>().OnDragStarted			+= EnableControlCamera;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterCameraDragAndDrop>().OnDragEnded			+= DisableControlCamera;
			InputManager.Get<Input.InputContextControlCamera, InputInterpreterUpdate>().OnUpdate											+= OnUpdate;
			// Gamepad
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterGamepadCamera>().OnVirtualPositionUpdate	+= OnVirtualPositionUpdate;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterGamepadCamera>().OnRightStickAxis			+= OnRightStickAxis;
			// UI
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnBtnRotateCameraClicked	+= OnBtnRotateCameraClicked;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnRotateNegative			+= OnRotateNegative;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnRotatePositive			+= OnRotatePositive;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnUpArrowDown				+= OnUpArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnDownArrowDown			+= OnDownArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnRightArrowDown			+= OnRightArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnLeftArrowDown				+= OnLeftArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnScroll						+= OnScroll;
			// Screen Border
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterScreenBorder>().OnTop						+= OnUpArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterScreenBorder>().OnBottom					+= OnDownArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterScreenBorder>().OnRight						+= OnRightArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterScreenBorder>().OnLeft						+= OnLeftArrowDown;
		}
		void ITaskActive.Deactivate() {
			// Switches the joystick slot to no context, then undoes each subscription made in
			// Activate.
			AppendStep(new Timelines.StepInputContext<InputContextNone>(InputType.Joystick));

			Data.Libraries.ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
			// Mouse.
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterCameraDragAndDrop>().OnDragStarted		-= EnableControlCamera;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterCameraDragAndDrop>().OnDragEnded		-= DisableControlCamera;
			InputManager.Get<Input.InputContextControlCamera, InputInterpreterUpdate>().OnUpdate										-= OnUpdate;
			// Gamepad
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterGamepadCamera>().OnVirtualPositionUpdate	-= OnVirtualPositionUpdate;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterGamepadCamera>().OnRightStickAxis			-= OnRightStickAxis;
			// UI
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnBtnRotateCameraClicked	-= OnBtnRotateCameraClicked;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnRotateNegative			-= OnRotateNegative;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnRotatePositive			-= OnRotatePositive;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnUpArrowDown				-= OnUpArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnDownArrowDown				-= OnDownArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnRightArrowDown			-= OnRightArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnLeftArrowDown				-= OnLeftArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterUICamera>().OnScroll						-= OnScroll;

			// OnDragging is subscribed only during a drag; removing it here covers deactivation
			// mid-drag, and in C# removing a handler that is not attached has no effect.
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterCameraDragAndDrop>().OnDragging				-= OnDraggingMove;
			// Clears drag state and may leave a release inertia; HideGamepadCursor also stops the
			// camera follow.
			DisableControlCamera();
			HideGamepadCursor();
			// Screen Border
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterScreenBorder>().OnTop					-= OnUpArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterScreenBorder>().OnBottom				-= OnDownArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterScreenBorder>().OnRight					-= OnRightArrowDown;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterScreenBorder>().OnLeft					-= OnLeftArrowDown;
		}
		TaskConfig.SUBTASK_TYPE ITaskSub.GetSubTaskType() { return TaskConfig.SUBTASK_TYPE.CAMERA; }

		// Gamepad Cursor.
		private void OnControllerTypeChange(Data.Libraries.ControllerManager.CONTROLLER_TYPE type) {
			// Gamepad shows the cursor, but only when showGamepadCursor is set; any other type
			// hides it and stops following.
			if (type == Data.Libraries.ControllerManager.CONTROLLER_TYPE.GAMEPAD) {
				ShowGamepadCursor();
			} else {
				HideGamepadCursor();
			}
		}
		private void ShowGamepadCursor(HUD.HUDGamepadCursor.STATE? state = null) {
			// With the HUD missing, the cursor move and follow below still run; the HUD is shown
			// only while a gamepad is active.
			if (!showGamepadCursor) {
				return;
			}

			if (HUD.HUDManager.HUDWorld != null && HUD.HUDManager.HUDWorld.GetHud<HUD.HUDGamepadCursor>() != null) {
				HUD.HUDManager.HUDWorld.GetHud<HUD.HUDGamepadCursor>().SetState(state);
				if (Data.Libraries.ControllerManager.GetControllerType() == Data.Libraries.ControllerManager.CONTROLLER_TYPE.GAMEPAD) {
					HUD.HUDManager.HUDWorld.GetHud<HUD.HUDGamepadCursor>().Show();
				}
			}

			MoveGamepadCursor(Input.InputInterpreterGamepadCamera.GetBattleGridPosition());
			
			// Stored so OnVirtualPositionUpdate can restore the same follow if it is lost.
			gamepadFollowTolerance = 2f;
			cameraContainer.Follow(Input.InputInterpreterGamepadCamera.GetVirtualPosition, gamepadFollowTolerance);
		}

		private void MoveGamepadCursor(Vector3 position) {
			if (HUD.HUDManager.HUDWorld != null && HUD.HUDManager.HUDWorld.GetHud<HUD.HUDGamepadCursor>() != null) {
				HUD.HUDManager.HUDWorld.GetHud<HUD.HUDGamepadCursor>().MoveTo(position);
			}
		}
		private void HideGamepadCursor() {
			if (HUD.HUDManager.HUDWorld != null && HUD.HUDManager.HUDWorld.GetHud<HUD.HUDGamepadCursor>() != null) {
				HUD.HUDManager.HUDWorld.GetHud<HUD.HUDGamepadCursor>().Hide();
			}
			cameraContainer.StopFollow();
			gamepadFollowTolerance = 0f;
		}

		private void OnVirtualPositionUpdate(Vector3 virtualPosition) {
			// The gamepad move ban applies only while the controller type is gamepad.
			if (Data.Libraries.ControllerManager.GetControllerType() == Data.Libraries.ControllerManager.CONTROLLER_TYPE.GAMEPAD && disableMoveGamepad) {
				return;
			}

			// The cursor keeps the grid position's height but takes x and z from the virtual
			// position, and only when a 1x1 grid exists.
			if (Data.Level.BattleManager.GridManager != null && (Data.Level.BattleManager.GridManager.GetGrid(Data.Grid.GridManager.GRID.Grid_1x1) != null)) {
				Vector3 gridPosition = Input.InputInterpreterGamepadCamera.GetBattleGridPosition();
				gridPosition.x = Input.InputInterpreterGamepadCamera.GetVirtualPosition().x;
				gridPosition.z = Input.InputInterpreterGamepadCamera.GetVirtualPosition().z;

				MoveGamepadCursor(gridPosition);
			}

			// Restores follow if it was stopped, using the current tolerance, which is 0 after
			// HideGamepadCursor.
			if (!cameraContainer.HasFollow()) {
				cameraContainer.Follow(Input.InputInterpreterGamepadCamera.GetVirtualPosition, gamepadFollowTolerance);
			}
		}
		private void OnRightStickAxis(Vector2 axis) {
			if (Data.Libraries.ControllerManager.GetControllerType() == Data.Libraries.ControllerManager.CONTROLLER_TYPE.GAMEPAD && disableMoveGamepad) {
				return;
			}

			// Each axis has a 0.3 dead zone and the other axis must stay under 0.5, so a strong
			// diagonal does neither. Example: axis (0.8, 0.2) at 60 fps rotates 0.8 × 90 / 60 =
			// 1.2 degrees and does not zoom.
			if (Mathf.Abs(axis.x) > 0.3f && Mathf.Abs(axis.y) < 0.5f && !disableRotation) {
				cameraContainer.RotateYBy(axis.x * Time.deltaTime * 90f, -1f);
			}

			if (Mathf.Abs(axis.y) > 0.3f && Mathf.Abs(axis.x) < 0.5f) {
				// OnScroll uses only the sign of its first argument, so each qualifying frame
				// zooms by 2 × 0.35 = 0.7.
				OnScroll(axis.y * Time.deltaTime * 1.5f, 0.35f);
			}
		}

		// Mouse Camera Functions.
		private void EnableControlCamera() {
			// A drag start with moves disabled adds no OnDragging handler and leaves isDragging
			// false.
			if (disableMove) {
				return;
			}
			isDragging = true;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterCameraDragAndDrop>().OnDragging += OnDraggingMove;
			// Each drag starts with an empty ramp capped at 0.25.
			inertiaRamp = 0f;
			inertiaMaxCurrent = INERTIA_DELAY_MIN;
		}
		private void DisableControlCamera() {
			isDragging = false;
			InputManager.Get<Input.InputContextControlCamera, Input.InputInterpreterCameraDragAndDrop>().OnDragging -= OnDraggingMove;
			// A release whose last screen step exceeds 15 sets the ramp to 0.5, twice the cap, so
			// OnUpdate's fraction starts at 2 and the glide after a fast flick begins at 0.2 per
			// frame; a slower release keeps the current ramp.
			inertiaRamp = Vector2.Distance(cursorPos, lastCursorPos) > 15f ? 0.5f : inertiaRamp;
		}
		private void OnDraggingMove(Vector2 cursorPos, Vector2 lastCursorPos) {
			// Only a changed pair of positions flags a recalculation, so a repeated identical
			// sample adds no direct drag movement.
			recalculateWorldPositions = this.cursorPos != cursorPos || this.lastCursorPos != lastCursorPos;
			this.cursorPos		= cursorPos;
			this.lastCursorPos	= lastCursorPos;
		}
		private void OnUpdate() {	
			if (isDragging && recalculateWorldPositions) {
				// With a fresh sample during a drag, the ramp grows by deltaTime and the clamp
				// holds it at the cap; otherwise it falls by deltaTime to 0. At 60 fps, 15 fresh
				// frames fill 0.25.
				inertiaRamp += inertiaRamp < inertiaMaxCurrent ? Time.deltaTime : inertiaMaxCurrent;
				inertiaRamp = Mathf.Clamp(inertiaRamp, 0f, inertiaMaxCurrent);
			} else {
				inertiaRamp = inertiaRamp > 0f ? inertiaRamp - Time.deltaTime : 0f;
			}

			// Example: a ramp of 0.125 against a cap of 0.25 gives 0.5 × 0.1 = 0.05 world units
			// this frame.
			float inertiaAmount					= inertiaRamp / inertiaMaxCurrent * INERTIA_DISTANCE_MAX;
			Vector3 currentCursorWorldPosition	= new Vector3();
			if (recalculateWorldPositions) {
				cursorPosWorld		= cameraContainer.ScreenToWorldPointFloor(cursorPos);
				lastCursorPosWorld	= cameraContainer.ScreenToWorldPointFloor(lastCursorPos);
				// The direct delta is previous minus current floor point; if either point is null
				// the lifted subtraction is null and the delta becomes zero.
				currentCursorWorldPosition = (lastCursorPosWorld - cursorPosWorld) ?? Vector3.zero;
			}

			// Also runs in frames without a new sample, reusing the stored points, so the inertia
			// term keeps pushing along the last drag direction until the ramp reaches 0.
			if (cursorPosWorld != null && lastCursorPosWorld != null) {
				Vector3 dir					= (lastCursorPosWorld.Value - cursorPosWorld.Value).normalized;
				Vector3 lastCursorMovement	= dir * inertiaAmount;
				Vector3 mouseMovement		= currentCursorWorldPosition + lastCursorMovement;
				// Translate is skipped when all three components are about zero.
				if (!Mathf.Approximately(mouseMovement.x, 0f) || !Mathf.Approximately(mouseMovement.y, 0f) || !Mathf.Approximately(mouseMovement.z, 0f)) {
					cameraContainer.Translate(mouseMovement);
				}
				recalculateWorldPositions = false;
			}
		}

		// UI Camera Rotation Functions.
		private void OnBtnRotateCameraClicked(float angle) {
			if (disableRotation) {
				return;
			}

			// The button's angle is used as given, while the rotate events below turn a fixed 90
			// degrees; the stick passes -1 instead of 360 as the second argument.
			cameraContainer.RotateYBy(angle, 360f);
		}
		private void OnRotateNegative() {
			if (disableRotation) {
				return;
			}
			cameraContainer.RotateYBy(-90f, 360f);
		}
		private void OnRotatePositive() {
			if (disableRotation) {
				return;
			}
			cameraContainer.RotateYBy(+90f, 360f);
		}
		
		// UI Camera Move Functions.
		private void OnUpArrowDown() {
			if (disableMove) {
				return;
			}
			// Arrow and border moves are ignored while a drag is active.
			if (isDragging) {
				return;
			}
			MoveTo( 0f, 1f);
		}
		private void OnDownArrowDown() {
			if (disableMove) {
				return;
			}
			if (isDragging) {
				return;
			}
			MoveTo( 0f, -1f);
		}
		private void OnRightArrowDown() {
			if (disableMove) {
				return;
			}
			if (isDragging) {
				return;
			}
			MoveTo(	1f, 0f);
		}
		private void OnLeftArrowDown() {
			if (disableMove) {
				return;
			}
			if (isDragging) {
				return;
			}
			MoveTo(	-1f, 0f);
		}
		private void MoveTo(float xModifier, float zModifier) {
			// z goes into the y slot, the camera's up axis; after rotating by the camera and
			// zeroing y, the step lies on the floor. Up at 60 fps gives 20 / 60 ≈ 0.33 units
			// before y is cleared, so a tilted camera moves less.
			Vector3 position	= new Vector3(xModifier, zModifier, 0f) * 20f * Time.deltaTime;
			Vector3 moveTo		= cameraContainer.mainCamera.transform.rotation * position;
			moveTo.y			= 0f;
			
			cameraContainer.Translate(moveTo);
		}

		// UI Camera Zoom Function.
		private void OnScroll(float zoom) {
			// Scroll events zoom with multiplier 1.
			OnScroll(zoom, 1f);
		}
		private void OnScroll(float zoom, float multiplier) {
			// In cinematic mode, zoom is blocked while either Shift key is held.
			if (cameraContainer.cinematicModActive) {
				if (UnityEngine.Input.GetKey(KeyCode.LeftShift) || UnityEngine.Input.GetKey(KeyCode.RightShift)) {
					return;
				}
			}

			if (disableZoom) {
				return;
			}
			// Only the sign of zoom matters: scroll values 0.1 and 3 both zoom by 2, and 0 counts
			// as positive.
			float newDistance = 2f * multiplier;
			if (zoom < 0f) {
				newDistance *= -1f;
			}
			cameraContainer.ZoomBy(newDistance, INERTIA_DISTANCE_MAX);
		}
	}
}

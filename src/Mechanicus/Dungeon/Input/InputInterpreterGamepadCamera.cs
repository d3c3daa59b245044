/*
 * Turns gamepad stick readings into a virtual camera target on the floor plane and, when a battle
 * grid exists, into the grid node under it. All movement happens in the left-stick vertical
 * callback, which combines the freshly stored y with the x kept from the horizontal callback. The
 * target, node and snapping flags are static, so every instance shares them, and
 * ResetVirtualPosition pushes the reset to each input context that holds this interpreter.
 * Snapping runs on a short delayed tween that each new move restarts.
 */
using System;
using System.Collections.Generic;
using ZenveVik.Inputs;
using ZenveVik.Engine3D;
using UnityEngine;
using DG.Tweening;
using ZenveVik.PathFinding;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Grid;

namespace Mechanicus.Dungeon.Input
{
	public class InputInterpreterGamepadCamera : InputInterpreter{

		//Public & Static
		public static CameraContainer cameraContainer;
		/// <summary>
		/// Per-axis scale applied after the cubic stick response; x scales stick horizontal and y
		/// scales stick vertical.
		/// </summary>
		public static Vector2 gamepadVirtualPositionSpeed;

		private static bool			cameraDisabled;
		private static Vector2		leftStickAxis;
		private static Vector2		rightStickAxis;
		/// <summary>
		/// Null until first read, then seeded lazily from the camera container's position.
		/// </summary>
		private static Vector3?		virtualPosition;
		/// <summary>
		/// Cached node; reused by GetBattleGridPosition until a stick move or Reset replaces it.
		/// </summary>
		private static GridNode		gridNode;

		/// <summary>
		/// Starts on; Reset does not change it or cameraDisabled.
		/// </summary>
		private static bool			isSnapping = true;
		
		//Private
		Tween twnGamepadSnapGrid;
		 		
		public event Action<Vector2>				OnLeftStickAxis;
		public event Action<Vector2>				OnRightStickAxis;
		public event Action<Vector3>				OnVirtualPositionUpdate;
		public event Action<GridNode>				OnGridNodeUpdate;

		#region Events
		public override void CleanEvents()
		{
			OnLeftStickAxis 	= null;
			OnRightStickAxis 	= null;
			OnVirtualPositionUpdate = null;
			OnGridNodeUpdate = null;
			// Also stops any pending snap so it cannot raise events after the handlers are
			// cleared.
			if(twnGamepadSnapGrid != null) twnGamepadSnapGrid.Kill();
		}

		protected override void Reset()
		{
			leftStickAxis 	  = Vector2.zero;
			rightStickAxis    = Vector2.zero;
			virtualPosition   = null;
			gridNode		  = null;
			if(twnGamepadSnapGrid != null) twnGamepadSnapGrid.Kill();
		}
		#endregion

		#region Bind Methods and Dependencies

		#region Bind

		protected override void SetupBindings()
		{
			AddRangeCallback(InputEnum.RAW.LEFT_STICK_POSITION_HORIZONTAL, 	LeftStickHorizontal);
			AddRangeCallback(InputEnum.RAW.LEFT_STICK_POSITION_VERTICAL, 		LeftStickVertical);

			AddRangeCallback(InputEnum.RAW.RIGHT_STICK_POSITION_HORIZONTAL, 	RightStickHorizontal);
			AddRangeCallback(InputEnum.RAW.RIGHT_STICK_POSITION_VERTICAL, 	RightStickVertical);
		}
		#endregion    

		#region Dependencies

		public static void SetSnapping(bool value){
			isSnapping = value;
		}

		public static void SetCameraDisable(bool value){
			cameraDisabled = value;
		}

		public override IEnumerable<Type> GetDependencies()
		{
			return null;
		}

		protected override void EnableDependencies() {}
		protected override void DisableDependencies(){}
		#endregion
		#endregion

		#region Callbacks

		public static void ResetVirtualPosition()
		{ 
			if(cameraContainer == null) return;
			// The position is shared state, so every context holding this interpreter is told, not
			// just this one.
			virtualPosition = cameraContainer.transform.position; 
			
			var allInputContexts = InputManager.GetAllContexts();
			foreach(var inputContext in allInputContexts){
				if(!inputContext.Has<InputInterpreterGamepadCamera>()) continue;

				var inputInterpreterGamepadCamera = inputContext.Get<InputInterpreterGamepadCamera>();
				
				if (inputInterpreterGamepadCamera.OnVirtualPositionUpdate != null)
					inputInterpreterGamepadCamera.OnVirtualPositionUpdate(virtualPosition.Value);
			}
		}

		public static Vector3 GetVirtualPosition()
		{ 
			if(virtualPosition == null) virtualPosition = cameraContainer.transform.position; 
			return virtualPosition.Value;
		}

		public static Vector3 GetBattleGridPosition()
		{
			// Without a 1x1 grid, the unsnapped virtual position is the answer.
			if(BattleManager.GridManager == null || BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1) == null) return GetVirtualPosition();
			if(gridNode == null) gridNode = BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1).GetNode(GetVirtualPosition());
			if(gridNode == null) return GetVirtualPosition();

			return gridNode.Position;
		}

		public static GridNode GetGridNode()
		{
			return gridNode;
		}

		void LeftStickHorizontal(float axis)
		{
			leftStickAxis.x = axis;
		}

		void LeftStickVertical(float axis)
		{

			leftStickAxis.y = axis;

			if(OnLeftStickAxis != null)
				OnLeftStickAxis(leftStickAxis);

			if(cameraDisabled) return;

			if(cameraContainer == null) return;

			// Dead zone on the squared length: (0.3, 0) gives 0.09 and is ignored, so the stick
			// must pass roughly 0.316 of full tilt.
			if(leftStickAxis.sqrMagnitude < 0.1f) return;

			//Move virtual position & Move camera container
			Vector3 step = new Vector3(
				leftStickAxis.x * Mathf.Abs(leftStickAxis.x * leftStickAxis.x) * gamepadVirtualPositionSpeed.x,
				leftStickAxis.y * Mathf.Abs(leftStickAxis.y * leftStickAxis.y) * gamepadVirtualPositionSpeed.y,
				0) * Time.deltaTime;

			// Rotating by the camera makes stick-up move away from the view direction rather than
			// along world axes.
			Vector3 destination = cameraContainer.mainCamera.transform.rotation * step;

			// The rotation can tilt the step vertically; dropping y keeps motion on the floor.
			destination.y = 0; //No Y
			destination = GetVirtualPosition() + destination; //Position

			destination = cameraContainer.ApplyFloorBounds(destination); //Camera Bounds
			
			//Final Destination
			virtualPosition = destination;

			//Events
			if(OnVirtualPositionUpdate != null)
				OnVirtualPositionUpdate(GetVirtualPosition());

			//Snap to grid -------------------------------------------------
			if(BattleManager.GridManager == null || BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1) == null) return;

			// Looked up from the unsnapped position, before any snap tween runs.
			gridNode = BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1).GetNode(GetVirtualPosition());
			if(gridNode == null) return;

			if(OnGridNodeUpdate != null) OnGridNodeUpdate(gridNode);

			// Killed even when snapping is off, so only the latest move can snap.
			if(twnGamepadSnapGrid != null) twnGamepadSnapGrid.Kill();
			if(!isSnapping) return;

			// Readings below the dead zone return earlier without killing this, so the snap fires
			// 0.1 s after the last real move. It moves the target onto the node centre with y
			// zeroed and raises both events again.
			twnGamepadSnapGrid = DOTween.Sequence().InsertCallback(0.1f, () => {

			//Final Destination
			destination = gridNode.Position;
			destination.y = 0; //No Y

			//Final Destination
			virtualPosition = destination;

			//Events
			if(OnVirtualPositionUpdate != null)
				OnVirtualPositionUpdate(GetVirtualPosition());

			if(OnGridNodeUpdate != null) OnGridNodeUpdate(gridNode);
			
			});
		}

		void RightStickHorizontal(float axis)
		{
			rightStickAxis.x = axis;
		}

		void RightStickVertical(float axis)
		{
			rightStickAxis.y = axis;
			
			if(OnRightStickAxis != null)
				OnRightStickAxis(rightStickAxis);
		}
		#endregion
	}
}

using System;
using System.Collections.Generic;
using ZenveVik.Inputs;
using ZenveVik.Utils;
using UnityEngine;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// Turns a held left button into drag events. State is static, so every instance shares one
	/// drag and one Reset clears it for all.
	/// </summary>
	public  class InputInterpreterCameraDragAndDrop : InputInterpreter{
	
	private static Vector2 cursorScreenPos;

		private static bool						isEnabled;
	/// <summary>
	/// Set only once the cursor has moved after the first held frame, so a click without movement
	/// never raises OnDragStarted.
	/// </summary>
	private static bool						isStarted;
	private static Vector3?					startScreenPosition;
	private static Vector2?					lastCursorScreenPosition;
		
		public event Action						OnDragStarted;
		public event Action<Vector2, Vector2>	OnDragging;
		public event Action						OnDragEnded;

		public override void CleanEvents()
		{
			OnDragStarted = null;
			OnDragging 	  = null;
			OnDragEnded   = null;
		}

		protected override void Reset()
		{
			isStarted = false;
			isEnabled = false;
			startScreenPosition     = null;
			lastCursorScreenPosition = null;

			cursorScreenPos = Vector3.zero;
		}

		#region Bind Methods and Dependencies

		protected override void SetupBindings()
		{
			AddRangeCallback(InputEnum.RAW.MOUSE_POSITION_X, 	CursorScreenPositionX);
			AddRangeCallback(InputEnum.RAW.MOUSE_POSITION_Y, 	CursorScreenPositionY);
			AddActionCallback(InputEnum.RAW.LEFT_CLICK_DOWN, 	EnableDrag);
			AddActionCallback(InputEnum.RAW.LEFT_CLICK,		 	Drag);
			AddActionCallback(InputEnum.RAW.LEFT_CLICK_UP, 		EndDrag);
		}

		public override IEnumerable<Type> GetDependencies()
		{
			return null;
		}


		protected override void EnableDependencies() {}
		protected override void DisableDependencies(){}

		#endregion    

		#region Callbacks

		void CursorScreenPositionX(float cursorScreenX)
		{
			cursorScreenPos.x = cursorScreenX;
		}
		
		void CursorScreenPositionY(float cursorScreenY)
		{
			cursorScreenPos.y = cursorScreenY;
		}

		void EnableDrag() //On left click start draging
		{
			isEnabled = true;
		}

		void StartDrag()
		{
			isStarted = true;
			if (OnDragStarted != null)
				OnDragStarted();
		}


		void Drag()
		{
			if(!isEnabled) return;

			//First position of dragging
			if(startScreenPosition == null){
				// The first held frame only records the start; no event fires until the cursor
				// moves.
				startScreenPosition = cursorScreenPos;
				return;
			}

			//Dont trigger OnDragging if the cursor has not moved since last time
			if(lastCursorScreenPosition != null && lastCursorScreenPosition.Value == cursorScreenPos){
				// An unmoved cursor raises nothing, so OnDragging always carries a real change.
				lastCursorScreenPosition = cursorScreenPos;
				return;
			}

			//First dragging
			if(lastCursorScreenPosition == null){
				// The first move is measured from the start position; nothing fires until the
				// cursor has left it.
				lastCursorScreenPosition = (Vector2)startScreenPosition.Value;
				if(lastCursorScreenPosition.Value == cursorScreenPos) return;
			}

			//Trigger OnDragStarted
			if(!isStarted){StartDrag();}

			//Trigger OnDragging
			if(OnDragging != null){
				// Arguments are current then previous position; their difference is the move since
				// the last event.
				OnDragging(cursorScreenPos, lastCursorScreenPosition.Value);
			}
			
			//Update last cursor position
			lastCursorScreenPosition = cursorScreenPos;
		}

		/// <summary>
		/// Fires OnDragEnded on every button release, even if no drag started, then clears state so
		/// the next press starts fresh.
		/// </summary>
		void EndDrag()
		{
			//Trigger OnDragEnded
			if(OnDragEnded != null) OnDragEnded();

			//Clean all variables for restart inmediatly if needed
			Reset();
		}
		#endregion		
	}
}

/*
 * Watches the mouse and raises an event for each screen edge the cursor is within margin pixels
 * of. Coordinates are clamped to the screen, and the check runs only when the y reading arrives,
 * using the x stored before it. Near a corner two events fire in the same check.
 */
using System;
using System.Collections.Generic;
using ZenveVik.Inputs;
using UnityEngine;

namespace Mechanicus.Dungeon.Input
{
	public  class InputInterpreterScreenBorder : InputInterpreter{
		
			/// <summary>
			/// Per instance, while the cursor position is static and shared by every instance.
			/// </summary>
			int margin = 20;
			private static Vector2 cursorScreenPos;
			
			public event Action						OnLeft;
			public event Action						OnRight;
			public event Action						OnTop;
			public event Action						OnBottom;

			public override void CleanEvents()
			{
				OnLeft 			= null;
				OnRight 	 	= null;
				OnTop 		  	= null;
				OnBottom	   	= null;
			}

			protected override void Reset()
			{
				cursorScreenPos = Vector3.zero;
			}

			#region Dependencies


			#region Bind - Because cant make private abstract methods, we need the link

			protected override void SetupBindings()
			{
				AddRangeCallback(InputEnum.RAW.MOUSE_POSITION_X, 	CursorScreenPositionX);
				AddRangeCallback(InputEnum.RAW.MOUSE_POSITION_Y, 	CursorScreenPositionY);
			}
			
			/// <summary>
			/// Returns itself so the margin can be set while chaining calls.
			/// </summary>
			public InputInterpreterScreenBorder SetMargin(int value){
				margin = value;
				return this;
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

		void CursorScreenPositionX(float cursorScreenX)
		{
			cursorScreenPos.x = Mathf.Clamp(cursorScreenX, 0, Screen.width);
		}
		
		void CursorScreenPositionY(float cursorScreenY)
		{
			cursorScreenPos.y = Mathf.Clamp(cursorScreenY, 0, Screen.height);

			Update();
		}
		#endregion

		#region Update

		void Update()
		{
			// Low y counts as bottom. With height 1080 and margin 20, y up to 20 fires OnBottom
			// and y from 1060 fires OnTop; both ends are inclusive, so margin 0 fires only at the
			// clamped edges.
			if(cursorScreenPos.y <= margin)					{if(OnBottom != null) OnBottom();}
			if(cursorScreenPos.y >= Screen.height - margin)	{if(OnTop    != null) OnTop();}
			if(cursorScreenPos.x <= margin)					{if(OnLeft   != null) OnLeft();}
			if(cursorScreenPos.x >= Screen.width - margin)	{if(OnRight  != null) OnRight();}
		}

		#endregion
	}
}

/*
 * Maps keyboard input for interactive nodes to events. Tab press raises OnNext. Shift press, hold
 * and release raise the start, hold and end select mode events.
 */
using System;
using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	public class InputInterpreterINodeInteractive : InputInterpreterComponent<Dungeon.Entities.INodeInteractive>
	{
		public event Action OnNext;
		public event Action OnStartSelectMode;
		public event Action OnHoldSelectMode;
		public event Action OnEndSelectMode;
		public event Action OnResetFocus;

		public override void CleanEvents()
		{
			// The base events are cleared before this class's own events.
			base.CleanEvents();

			OnNext = null;
			OnStartSelectMode = null;
			OnHoldSelectMode = null;
			OnEndSelectMode = null;
			OnResetFocus = null;
		}

		protected override void SetupBindings()
		{
			// The base bindings are kept, and the Tab and Shift bindings are added after them.
			base.SetupBindings();
			AddActionCallback(InputEnum.RAW.KEY_TAB_DOWN, Next);
			AddActionCallback(InputEnum.RAW.KEY_SHIFT_DOWN, StartSelectMode);
			AddActionCallback(InputEnum.RAW.KEY_SHIFT, HoldSelectMode);
			AddActionCallback(InputEnum.RAW.KEY_SHIFT_UP, EndSelectMode);
		}

		private void Next()
		{
			OnNext?.Invoke();
		}

		private void StartSelectMode()
		{
			OnStartSelectMode?.Invoke();
		}

		private void HoldSelectMode()
		{
			OnHoldSelectMode?.Invoke();
		}

		private void EndSelectMode()
		{
			OnEndSelectMode?.Invoke();
		}

		private void ResetFocus()
		{
			OnResetFocus?.Invoke();
		}
	}
}

using System;
using System.Collections.Generic;
using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// Raises OnContinueTriggered when the continue button of the awakening panel is used, by
	/// click or by the gamepad's selection.
	/// </summary>
	public class InputInterpreterUINecronAwakening : InputInterpreter
	{
		public event Action OnContinueTriggered;

		public override void CleanEvents()
		{
			OnContinueTriggered = null;
		}

		protected override void SetupBindings()
		{
		}

		public override IEnumerable<Type> GetDependencies()
		{
			return null;
		}

		protected override void EnableDependencies()
		{
			InputEvents.OnBtnContinueNecronAwakeningClicked.Listen(ContinueTriggered);
		}

		protected override void DisableDependencies()
		{
			InputEvents.OnBtnContinueNecronAwakeningClicked.Unlisten(ContinueTriggered);
		}

		private void ContinueTriggered()
		{
			OnContinueTriggered?.Invoke();
		}
	}
}

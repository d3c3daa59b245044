/*
 * Maps input for playable nodes to cycling and undeploy events. Tab and the right shoulder both go
 * forward, the left shoulder goes back, and cancel undeploys.
 */
using System;
using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	public class InputInterpreterINodePlayable : InputInterpreterComponent<Dungeon.Entities.INodePlayable>
	{
		public event Action OnNext;
		public event Action OnPrev;
		public event Action OnUndeploy;

		public override void CleanEvents()
		{
			base.CleanEvents();

			OnNext = null;
			OnPrev = null;
			OnUndeploy = null;
		}

		protected override void SetupBindings()
		{
			base.SetupBindings();

			// Keyboard Tab and gamepad right shoulder share Next, so both raise OnNext.
			AddActionCallback(InputEnum.RAW.KEY_TAB_DOWN, Next);
			AddActionCallback(InputEnum.RAW.RIGHT_SHOULDER_1, Next);
			AddActionCallback(InputEnum.RAW.LEFT_SHOULDER_1, Prev);
			AddActionCallback(InputEnum.RAW.CANCEL, Undeploy);
		}

		private void Prev()
		{
			OnPrev?.Invoke();
		}

		private void Next()
		{
			OnNext?.Invoke();
		}

		private void Undeploy()
		{
			OnUndeploy?.Invoke();
		}
	}
}

/*
 * Raises OnDown and OnUp for the noosphere toggle. Two routes lead to each event: raw bindings for
 * the noosphere key and the left trigger, and the global InputEvents dispatches, which are only
 * listened to while dependencies are enabled.
 */
using System;
using System.Collections.Generic;
using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	public class InputInterpreterToogleNoosphere : InputInterpreter
	{
		public event Action OnDown;
		public event Action OnUp;

		public override void CleanEvents()
		{
			OnDown = null;
			OnUp = null;
		}

		protected override void SetupBindings()
		{
			AddActionCallback(InputEnum.RAW.NOOSPHERE_DOWN, Down);
			AddActionCallback(InputEnum.RAW.NOOSPHERE_UP, Up);
			// The left trigger, LEFT_SHOULDER_2, mirrors the noosphere key, so a gamepad press and
			// release give the same Down and Up pair.
			AddActionCallback(InputEnum.RAW.LEFT_SHOULDER_2, Down);
			AddActionCallback(InputEnum.RAW.LEFT_SHOULDER_2_UP, Up);
		}

		public override IEnumerable<Type> GetDependencies()
		{
			return null;
		}

		protected override void EnableDependencies()
		{
			// The InputEvents dispatches raise the same events as the bindings.
			InputEvents.OnDispatchNoosphereClickDown.Listen(Down);
			InputEvents.OnDispatchNoosphereClickUp.Listen(Up);
		}

		protected override void DisableDependencies()
		{
			// Unlisten is given the same Down and Up methods that were passed to Listen.
			InputEvents.OnDispatchNoosphereClickDown.Unlisten(Down);
			InputEvents.OnDispatchNoosphereClickUp.Unlisten(Up);
		}

		private void Down()
		{
			OnDown?.Invoke();
		}

		private void Up()
		{
			OnUp?.Invoke();
		}
	}
}

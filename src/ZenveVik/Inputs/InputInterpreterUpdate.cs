using System;
using System.Collections.Generic;

namespace ZenveVik.Inputs
{
	/// <summary>
	/// Raises OnUpdate once a frame, at the UPDATE step of the providers, while its context is
	/// enabled: listeners run their per-frame work only as long as that context is current.
	/// </summary>
	public class InputInterpreterUpdate : InputInterpreter
	{
		public event Action OnUpdate;

		public override void CleanEvents()
		{
			OnUpdate = null;
		}

		public override IEnumerable<Type> GetDependencies()
		{
			return null;
		}

		protected override void SetupBindings()
		{
			AddActionCallback(InputEnum.RAW.UPDATE, Update);
		}

		protected override void EnableDependencies()
		{
		}

		protected override void DisableDependencies()
		{
		}

		private void Update()
		{
			if (OnUpdate != null)
			{
				OnUpdate();
			}
		}
	}
}

using System;
using System.Collections.Generic;
using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// Raises OnCanticleOpenTriggered when a canticle button of the interface asks for the
	/// canticles; the same request closes them while they are shown.
	/// </summary>
	public class InputInterpreterUICanticle : InputInterpreter
	{
		public event Action OnCanticleOpenTriggered;

		public override void CleanEvents()
		{
			OnCanticleOpenTriggered = null;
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
			InputEvents.OnCanticleOpenTriggered.Listen(CanticleOpenTriggered);
		}

		protected override void DisableDependencies()
		{
			InputEvents.OnCanticleOpenTriggered.Unlisten(CanticleOpenTriggered);
		}

		private void CanticleOpenTriggered()
		{
			OnCanticleOpenTriggered?.Invoke();
		}
	}
}

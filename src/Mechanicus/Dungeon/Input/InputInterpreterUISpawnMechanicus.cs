/*
 * Relays two interface buttons as events: EnableDependencies listens to the validate-spawn and
 * reinforcement channels of InputEvents, each handler re-raises its public event, and
 * DisableDependencies removes both listeners.
 */
using System;
using System.Collections.Generic;
using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Input
{
	/// <summary>
	/// Deployment requests of the interface: validating the deployment, which starts the battle,
	/// and the reinforcement button.
	/// </summary>
	public class InputInterpreterUISpawnMechanicus : InputInterpreter
	{
		public event Action OnBtnValidateSpawn;
		public event Action OnBtnReinforcement;

		/// <summary>
		/// Clears the subscribers of both events without touching the InputEvents listeners.
		/// </summary>
		public override void CleanEvents()
		{
			OnBtnValidateSpawn = null;
			OnBtnReinforcement = null;
		}

		/// <summary>
		/// No raw keys are bound; both events come only from InputEvents channels.
		/// </summary>
		protected override void SetupBindings()
		{
		}

		public override IEnumerable<Type> GetDependencies()
		{
			return null;
		}

		protected override void EnableDependencies()
		{
			InputEvents.OnBtnValidateSpawnClicked.Listen(BtnValidateSpawn);
			InputEvents.OnBtnReinforcementClicked.Listen(BtnReinforcement);
		}

		protected override void DisableDependencies()
		{
			InputEvents.OnBtnValidateSpawnClicked.Unlisten(BtnValidateSpawn);
			InputEvents.OnBtnReinforcementClicked.Unlisten(BtnReinforcement);
		}

		private void BtnValidateSpawn()
		{
			OnBtnValidateSpawn?.Invoke();
		}

		private void BtnReinforcement()
		{
			OnBtnReinforcement?.Invoke();
		}
	}
}

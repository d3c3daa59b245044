/*
 * Opens the canticle list for reading, waits until a canticle is picked, the canticle key is
 * pressed or cancel is used, then closes the list and clears the input context. All three handlers
 * only set a shared flag that the wait polls, and they are removed once it turns true.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.Inputs;
using Mechanicus.Data.Canticles;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.UI;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Shows the canticles the squad can still sing in this expedition, for reading only: picking
	/// one, pressing the canticle key again or cancelling closes the list.
	/// </summary>
	public class TaskExploCanticleView : Task
	{
		private readonly List<Canticle> canticles;

		private bool closed;

		public TaskExploCanticleView(List<Canticle> canticles)
		{
			// A null list becomes empty, and Execute then shows nothing.
			this.canticles = canticles != null ? new List<Canticle>(canticles) : new List<Canticle>();
		}

		public override IEnumerator Execute()
		{
			// With nothing to show, no UI opens and the input context is left unchanged.
			if (canticles.Count == 0)
			{
				yield break;
			}

			// This copy is captured by the show step below.
			List<Canticle> shown = new List<Canticle>(canticles);
			// Every handler registered below comes from an InputContextExploIdle interpreter.
			AppendStep(new StepInputContext<InputContextExploIdle>());
			AppendStep(new StepCallMethod(() =>
			{
				UICanticles ui = UIManager.GetUI<UICanticles>();
				if (ui != null)
				{
					ui.canticles = shown;
					ui.Show();
				}
			}));

			UICanticlesBtnChoose.OnCanticleChosen += OnCanticleChosen;
			InputManager.Get<InputContextExploIdle, InputInterpreterUICanticle>().OnCanticleOpenTriggered += Close;
			InputManager.Get<InputContextExploIdle, InputInterpreterGamepad>().OnCancel += Close;

			// This is checked each frame until one of the handlers sets closed.
			yield return new WaitUntil(() => closed);

			// The same handlers are removed after the wait, so later presses no longer reach this
			// task.
			UICanticlesBtnChoose.OnCanticleChosen -= OnCanticleChosen;
			InputManager.Get<InputContextExploIdle, InputInterpreterUICanticle>().OnCanticleOpenTriggered -= Close;
			InputManager.Get<InputContextExploIdle, InputInterpreterGamepad>().OnCancel -= Close;

			AppendStep(new StepCallMethod(() =>
			{
				UICanticles ui = UIManager.GetUI<UICanticles>();
				if (ui != null)
				{
					ui.Leave(false);
				}
			}));
			// After the list leaves, the input context is set to none.
			AppendStep(new StepInputContext<InputContextNone>());
		}

		/// <summary>
		/// The chosen canticle is ignored; picking one only closes the list.
		/// </summary>
		private void OnCanticleChosen(Canticle canticle)
		{
			closed = true;
		}

		private void Close()
		{
			closed = true;
		}
	}
}

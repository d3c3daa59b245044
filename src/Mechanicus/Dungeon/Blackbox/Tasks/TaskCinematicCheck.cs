/*
 * Runs the stored cinematic's steps for one trigger. It asks the search for a step matching the
 * trigger, runs that step's task, and asks again, until the search returns null.
 */
using System.Collections;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskCinematicCheck : TaskItem<Cinematic>
	{
		private Cinematic.TRIGGERS trigger;

		public TaskCinematicCheck(Cinematic cinematic, Cinematic.TRIGGERS trigger) : base(cinematic) { this.trigger = trigger; }

		public override IEnumerator Execute()
		{
			CinematicStep step = SearchCinematicConstraints.HasCinematic(item, trigger);
			// The loop ends only when the search finds no further step for this trigger.
			while (step != null)
			{
				// Reset comes before SetCinematic so each run starts fresh yet still knows which
				// cinematic and step to report back to.
				step.task.Reset();
				step.task.SetCinematic(item, step);
				yield return Execute(step.task);
				step = SearchCinematicConstraints.HasCinematic(item, trigger);
			}
		}
	}
}

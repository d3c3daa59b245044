/*
 * Base for tasks that run one cinematic step. The owning cinematic and step are stored through
 * ITaskCinematic before the task runs, and Done uses them to report that step finished.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public abstract class TaskCinematic : Task, ITaskCinematic
	{
		protected Cinematic cinematic;
		protected CinematicStep step;

		protected TaskCinematic() { }

		public override IEnumerator Execute() { yield break; }

		/// <summary>
		/// Subclasses call this once their work is complete, so the cinematic can move past this
		/// step.
		/// </summary>
		protected void Done() { AddAction(new ActionCinematicStepDone(cinematic, step)); }

		void ITaskCinematic.SetCinematic(Cinematic cinematic, CinematicStep step)
		{
			this.cinematic = cinematic;
			this.step      = step;
		}
	}
}

using System;
using Mechanicus.Dungeon.Blackbox.Tasks;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// One scene of a cinematic: the task played when the game reaches the trigger. The task must
	/// report the step done, or the step stays current and plays again at its next trigger.
	/// </summary>
	[Serializable]
	public class CinematicStep
	{
		public Cinematic.TRIGGERS trigger;

		public ITaskCinematic task;
	}
}

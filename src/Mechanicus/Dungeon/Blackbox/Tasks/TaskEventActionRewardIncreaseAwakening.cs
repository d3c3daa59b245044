/*
 * Pays an awakening reward from a dungeon event dialog: the gain is listed in the dialog, then the
 * expedition's gauge is raised by that amount.
 */
using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Raises the Necron awakening of the expedition, with what a new alarm level brings.
	/// </summary>
	public class TaskEventActionRewardIncreaseAwakening : TaskEventActionReward, ITaskInstant
	{
		private readonly int awakening;

		public TaskEventActionRewardIncreaseAwakening(DungeonEventDialogActionRewardIncreaseAwakening action, int awakening) : base(action)
		{
			this.awakening = awakening;
		}

		protected override IEnumerator Reward()
		{
			// A zero or negative amount, or a mission without the awakening gauge, lists and
			// raises nothing.
			if (awakening <= 0 || !SearchDungeonConstraints.AwakeningGaugeActive())
			{
				yield break;
			}

			AppendStep(new StepUIDungeonEventDialogAddRewardAwakening(awakening, true));
			yield return Execute(new TaskDungeonAwakeIncrease(awakening));
		}
	}
}

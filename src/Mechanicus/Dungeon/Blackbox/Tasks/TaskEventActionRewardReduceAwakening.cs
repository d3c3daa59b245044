/*
 * Lowers the awakening gauge by the reward's amount, capped at the gauge's current value, and
 * lists the amount actually removed in the event dialog.
 */
using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Lowers the Necron awakening of the expedition (never below zero).
	/// </summary>
	public class TaskEventActionRewardReduceAwakening : TaskEventActionReward, ITaskInstant
	{
		private readonly int awakening;

		public TaskEventActionRewardReduceAwakening(DungeonEventDialogActionRewardReduceAwakening action, int awakening) : base(action)
		{
			this.awakening = awakening;
		}

		protected override IEnumerator Reward()
		{
			// Nothing happens for an amount of zero or less, or when the gauge is inactive or
			// missing.
			if (awakening <= 0 || !SearchDungeonConstraints.AwakeningGaugeActive() || DungeonManager.dungeonAwakeGauge == null)
			{
				yield break;
			}

			// With a reward of 5 and a gauge at 3, the gauge drops by 3 and the dialog shows 3, so
			// it cannot go below zero.
			int reduced = Mathf.Min(awakening, DungeonManager.dungeonAwakeGauge.GetAwakeValue());
			yield return Execute(new TaskDungeonAwakeDecrease(reduced));
			AppendStep(new StepUIDungeonEventDialogAddRewardAwakening(reduced, false));
		}
	}
}

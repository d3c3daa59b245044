/*
 * Empties the awakening gauge by decreasing it by its whole current value, then always adds a
 * reset line to the event dialog while the gauge is active.
 */
using System.Collections;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Brings the Necron awakening of the expedition back to zero.
	/// </summary>
	public class TaskEventActionRewardResetAwakening : TaskEventActionReward, ITaskInstant
	{
		public TaskEventActionRewardResetAwakening(DungeonEventDialogActionRewardResetAwakening action) : base(action)
		{
		}

		protected override IEnumerator Reward()
		{
			if (!SearchDungeonConstraints.AwakeningGaugeActive() || DungeonManager.dungeonAwakeGauge == null)
			{
				yield break;
			}

			int awakening = DungeonManager.dungeonAwakeGauge.GetAwakeValue();
			// A gauge already at zero needs no decrease task.
			if (awakening > 0)
			{
				yield return Execute(new TaskDungeonAwakeDecrease(awakening));
			}

			// The reset line is added even when the gauge was already at zero.
			AppendStep(new StepUIDungeonEventDialogAddRewardAwakeningReset());
		}
	}
}

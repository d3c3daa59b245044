using System.Collections;
using System;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// The squad deals with some enemies before the battle: their units will be taken out of the
	/// next battle's room when it starts.
	/// </summary>
	public class TaskEventActionRewardKillTarget : TaskEventActionReward, ITaskInstant
	{
		private readonly DungeonEventDialogActionRewardKillTarget killAction;

		public TaskEventActionRewardKillTarget(DungeonEventDialogActionRewardKillTarget action) : base(action)
		{
			this.killAction = action;
		}

		protected override IEnumerator Reward()
		{
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (mechanicus == null || killAction == null)
			{
				yield break;
			}

			int number = 0;
			foreach (Guid guid in killAction.GetTargetsToKill())
			{
				if (guid == Guid.Empty)
				{
					continue;
				}

				mechanicus.data.AddTargetToKill(guid);
				number++;
			}

			if (number > 0)
			{
				AppendStep(new StepUIDungeonEventDialogAddRewardTargetKill(killAction.targetType, number));
			}
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Updates the state of every objective of the battle. An objective with a check task of its
	/// own is updated by it; the others are the plain battle objective, reached once no enemy of
	/// the Mechanicus is left standing. With showChanges set, an objective that just changed state
	/// is shown on screen.
	/// </summary>
	public class TaskBattleObjectivesCheck : Task, ITaskInstant
	{
		private readonly bool showChanges;

		public TaskBattleObjectivesCheck(bool showChanges)
		{
			this.showChanges = showChanges;
		}

		public override IEnumerator Execute()
		{
			if (BattleManager.room == null || BattleManager.room.template == null || BattleManager.room.template.data == null || BattleManager.room.template.data.objectives == null)
			{
				yield break;
			}

			foreach (ObjectiveBattle objective in new List<ObjectiveBattle>(BattleManager.room.template.data.objectives))
			{
				if (objective == null)
				{
					continue;
				}

				Objective.STATE before = objective.GetState();

				ITask taskCheck = objective.GetTaskCheck();
				if (taskCheck != null)
				{
					yield return Execute(taskCheck);
				}
				else if (before == Objective.STATE.IN_PROGRESS && !HasEnemyLeft())
				{
					objective.SetState(Objective.STATE.SUCCESS);
				}

				if (showChanges && objective.GetState() != before)
				{
					AppendStep(new StepUIObjectiveTitleShow(objective, 2f));
				}
			}
		}

		private static bool HasEnemyLeft()
		{
			NodePlayer mechanicus = DungeonManager.GetMechanicus();
			if (mechanicus == null)
			{
				return true;
			}

			return SearchINodeControllableFactory.GetAllEnemyActiveAlive(mechanicus.GetPlayer()).Count > 0;
		}

		protected override string AddToStringInfo()
		{
			return "showChanges: " + showChanges;
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Lets the player deploy the living units of the squad on the start areas of the room, within
	/// the army capacity of the layout when it has one, then starts the first turn.
	/// </summary>
	public class TaskBattleLaunchDeploy : Task
	{
		public TaskBattleLaunchDeploy()
		{
		}

		public override IEnumerator Execute()
		{
			List<INodePlayable> playables = DungeonManager.GetAllMechanicusPlayableNotDead();

			TaskBattleDeployMechanicusEntities taskDeploy = new TaskBattleDeployMechanicusEntities(playables, false);

			Room room = BattleManager.room;
			if (room != null && room.template != null && room.template.data != null && room.template.data.armyCapacityConstraint)
			{
				taskDeploy.SetLimitDeployment(room.template.data.armyCapacityConstraintValue);
			}

			yield return Execute(taskDeploy);

			AppendStep(new StepUITurnEntitiesRefresh());
			AppendStep(new StepUITurnEntitiesShow());

			yield return Execute(new TaskBattleTurnEntityExecuteCurrent());
		}
	}
}

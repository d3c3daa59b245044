using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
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

			yield return StartBattle();

			AppendStep(new StepUITurnEntitiesRefresh());
			AppendStep(new StepUITurnEntitiesShow());

			yield return Execute(new TaskBattleTurnEntityExecuteCurrent());
		}

		/// <summary>
		/// The fight starts once the squad is on the field: the buffs of every unit in play that
		/// wait for the start of the battle fire (stealth of the first turn, reanimation protocol).
		/// </summary>
		private IEnumerator StartBattle()
		{
			foreach (INodeBuffable nodeBuffable in SearchINodeBuffableFactory.GetAllActive())
			{
				if (nodeBuffable.GetBuffs() == null)
				{
					continue;
				}

				// Copied first: a task may add or remove buffs.
				foreach (IBuffTriggerStartBattle buff in nodeBuffable.GetBuffs().Gets<IBuffTriggerStartBattle>().ToList())
				{
					ITaskBuff task = buff.GetTask();
					if (task == null)
					{
						continue;
					}

					task.SetNodeBuffable(nodeBuffable);
					task.SetBuff(buff as Buff);
					yield return Execute(task);
				}
			}
		}
	}
}

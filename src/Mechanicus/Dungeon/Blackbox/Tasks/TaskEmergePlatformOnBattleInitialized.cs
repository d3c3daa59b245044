using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Once the battle room is set up, a platform still under the floor keeps what it carries out
	/// of the battle: its units are inactive and have no turn until the platform comes up. A
	/// platform already up leaves them in play.
	/// </summary>
	public class TaskEmergePlatformOnBattleInitialized : TaskItem<EmergePlatform>, ITaskInstant
	{
		public TaskEmergePlatformOnBattleInitialized(EmergePlatform platform) : base(platform)
		{
		}

		public override IEnumerator Execute()
		{
			if (item == null || item.data.isEmerged)
			{
				yield break;
			}

			foreach (Node node in item.GetNodes())
			{
				if (node == null)
				{
					continue;
				}

				INodeControllable nodeControllable = node.GetComponent<INodeControllable>();
				if (nodeControllable == null)
				{
					continue;
				}

				if (BattleManager.TurnManager != null)
				{
					BattleManager.TurnManager.Remove(nodeControllable);
				}

				AddAction(new ActionINodeControllableSetActive(nodeControllable, false));
			}
		}
	}
}

using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Takes the Flayed Ones' bleeding mark off every unit carrying it, and clears the target the
	/// players' Flayed Ones were hunting: the pack loses its prey when the battle ends or the prey
	/// slips out of sight.
	/// </summary>
	public class TaskFlayedOneBleedingTargetRemove : Task, ITaskInstant
	{
		public TaskFlayedOneBleedingTargetRemove()
		{
		}

		public override IEnumerator Execute()
		{
			foreach (INodeBuffable nodeBuffable in Search.INodeBuffables.GetAll())
			{
				if (nodeBuffable == null || nodeBuffable.GetBuffs() == null)
				{
					continue;
				}

				List<Buff> marks = new List<Buff>();
				foreach (Buff buff in nodeBuffable.GetBuffs().Gets())
				{
					if (buff is BuffFlayedOneBleedingTarget)
					{
						marks.Add(buff);
					}
				}

				foreach (Buff mark in marks)
				{
					yield return Execute(new TaskINodeBuffableRemove(nodeBuffable, mark, mark.instanceNumber));
				}
			}

			foreach (NodePlayer nodePlayer in DungeonManager.players)
			{
				if (nodePlayer != null && nodePlayer.data.FlayedOnesTarget != null)
				{
					nodePlayer.data.FlayedOnesTarget = null;
				}
			}
		}
	}
}

/*
 * Adds the buff's hp amount to a destroyable node's maximum hit points, and removes it again. Each
 * task queues one action and yields nothing.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskBuffPlayerUpdateHpAdd : TaskBuff<BuffPlayerUpdateHpMax>
	{
		public override IEnumerator Execute()
		{
			// Nodes that are not INodeDestroyable are skipped without any error.
			var nodeDestroyable = this.nodeBuffable as INodeDestroyable;
			if (nodeDestroyable != null)
			{
				this.AddAction(new ActionINodeDestroyableHpMaxAdd(nodeDestroyable, this.buff.hp));
			}
			yield break;
		}
	}
	public class TaskBuffPlayerUpdateHpRemove : TaskBuff<BuffPlayerUpdateHpMax>
	{
		public override IEnumerator Execute()
		{
			var nodeDestroyable = this.nodeBuffable as INodeDestroyable;
			if (nodeDestroyable != null)
			{
				// Subtracts buff.hp as read now, so the pair only cancels if it equals the value
				// the add task used.
				this.AddAction(new ActionINodeDestroyableHpMaxRemove(nodeDestroyable, this.buff.hp));
			}
			yield break;
		}
	}
}

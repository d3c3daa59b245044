/*
 * Adds the buff's armorPhysical amount to a destroyable node's maximum physical armor, and removes
 * it again. Each task queues one action and yields nothing.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskBuffPlayerUpdateArmorPhysicalAdd : TaskBuff<BuffPlayerUpdateArmorPhysicalMax>
	{
		public override IEnumerator Execute()
		{
			// When the buffable node is not INodeDestroyable the cast yields null, and the task
			// then does nothing.
			var nodeDestroyable = this.nodeBuffable as INodeDestroyable;
			if (nodeDestroyable != null)
			{
				this.AddAction(new ActionINodeDestroyableArmorPhysicalMaxAdd(nodeDestroyable, this.buff.armorPhysical));
			}
			yield break;
		}
	}
	public class TaskBuffPlayerUpdateArmorPhysicalRemove : TaskBuff<BuffPlayerUpdateArmorPhysicalMax>
	{
		public override IEnumerator Execute()
		{
			var nodeDestroyable = this.nodeBuffable as INodeDestroyable;
			if (nodeDestroyable != null)
			{
				// This removes the armorPhysical value read at removal time, so the pair only
				// cancels if that value matches the one the add used.
				this.AddAction(new ActionINodeDestroyableArmorPhysicalMaxRemove(nodeDestroyable, this.buff.armorPhysical));
			}
			yield break;
		}
	}
}

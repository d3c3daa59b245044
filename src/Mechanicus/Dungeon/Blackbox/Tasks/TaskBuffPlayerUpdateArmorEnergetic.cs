/*
 * Adds the buff's armorEnergical amount to a destroyable node's maximum energetic armor, and
 * removes it again. Each task queues one action and yields nothing.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskBuffPlayerUpdateArmorEnergeticAdd : TaskBuff<BuffPlayerUpdateArmorEnergeticMax>
	{
		public override IEnumerator Execute()
		{
			// A buffable node that is not INodeDestroyable fails this cast, and the task then
			// queues nothing.
			var nodeDestroyable = this.nodeBuffable as INodeDestroyable;
			if (nodeDestroyable != null)
			{
				this.AddAction(new ActionINodeDestroyableArmorEnergeticMaxAdd(nodeDestroyable, this.buff.armorEnergical));
			}
			yield break;
		}
	}
	public class TaskBuffPlayerUpdateArmorEnergeticRemove : TaskBuff<BuffPlayerUpdateArmorEnergeticMax>
	{
		public override IEnumerator Execute()
		{
			var nodeDestroyable = this.nodeBuffable as INodeDestroyable;
			if (nodeDestroyable != null)
			{
				// This takes off the same armorEnergical value the add task applied, so the pair
				// only cancels if that value is unchanged between the two.
				this.AddAction(new ActionINodeDestroyableArmorEnergeticMaxRemove(nodeDestroyable, this.buff.armorEnergical));
			}
			yield break;
		}
	}
}

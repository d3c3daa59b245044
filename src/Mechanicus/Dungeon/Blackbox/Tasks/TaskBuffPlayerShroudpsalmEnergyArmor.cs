/*
 * Add and remove tasks for the Shroudpsalm break-energy-armor buff. The add task queues an action
 * that attaches the buff's inner buff. The remove task waits on a nested removal task for that
 * buff.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{

	public class TaskBuffPlayerShroudpsalmEnergyArmorAdd : TaskBuff<BuffPlayerShroudpsalmBreakEnergyArmor>
	{
		public override IEnumerator Execute()
		{
			// Both tasks pass buff.GetBuff(), so the removal targets the same buff the add
			// attached.
			this.AddAction(new ActionINodeBuffableAdd(nodeBuffable, buff.GetBuff()));
			yield break;
		}
	}
	public class TaskBuffPlayerShroudpsalmEnergyArmorRemove : TaskBuff<BuffPlayerShroudpsalmBreakEnergyArmor>
	{
		public override IEnumerator Execute()
		{
			yield return this.Execute(new TaskINodeBuffableRemove(nodeBuffable, buff.GetBuff()));
			yield break;
		}
	}
}

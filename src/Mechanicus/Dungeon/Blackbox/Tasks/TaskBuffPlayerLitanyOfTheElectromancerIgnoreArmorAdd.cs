/*
 * Add and remove tasks for the Litany of the Electromancer ignore-armor buff. The add task queues
 * an action that attaches the buff's inner buff to the node. The remove task runs a removal task
 * for that same buff.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	public class TaskBuffPlayerLitanyOfTheElectromancerIgnoreArmorAdd : TaskBuff<BuffPlayerLitanyOfTheElectromancerIgnoreArmor>
	{
		public override IEnumerator Execute()
		{
			this.AddAction(new ActionINodeBuffableAdd(nodeBuffable, buff.GetBuff()));
			yield break;
		}
	}
	public class TaskBuffPlayerLitanyOfTheElectromancerIgnoreArmorRemove : TaskBuff<BuffPlayerLitanyOfTheElectromancerIgnoreArmor>
	{
		public override IEnumerator Execute()
		{
			// The removal runs as a nested task rather than a queued action, so this task only
			// finishes once it completes.
			yield return this.Execute(new TaskINodeBuffableRemove(nodeBuffable, buff.GetBuff()));
			yield break;
		}
	}
}

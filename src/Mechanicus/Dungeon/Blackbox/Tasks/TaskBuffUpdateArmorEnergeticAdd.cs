using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Raises maximum energetic armour by the buff's value, the counterpart of
	/// TaskBuffUpdateArmorEnergeticRemove, which takes the same value back.
	/// </summary>
	public class TaskBuffUpdateArmorEnergeticAdd : TaskBuff<BuffUpdateArmorEnergicalMax>
	{
		public override IEnumerator Execute()
		{
			var destroyable = this.nodeBuffable as INodeDestroyable;
			// Non-destroyable nodes have no armour to change.
			if (destroyable == null || this.buff == null)
			{
				yield break;
			}
			AddAction<ActionINodeDestroyableArmorEnergeticMaxAdd>
				(
					new ActionINodeDestroyableArmorEnergeticMaxAdd(destroyable, this.buff.armorEnergical)
				);
		}
	}
}

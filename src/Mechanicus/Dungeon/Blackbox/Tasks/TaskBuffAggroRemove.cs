using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// Takes back the armour TaskBuffAggroAdd gave, with the same buff values, so the two cancel
	/// out.
	/// </summary>
	public class TaskBuffAggroRemove : TaskBuff<BuffAggro>
	{
		public override IEnumerator Execute()
		{
			var destroyable = this.nodeBuffable as INodeDestroyable;
			if (destroyable == null || this.buff == null)
			{
				yield break;
			}

			if (this.buff.armorPhysical != 0)
			{
				AddAction(new ActionINodeDestroyableArmorPhysicalMaxRemove(destroyable, this.buff.armorPhysical));
			}

			if (this.buff.armorEnergic != 0)
			{
				AddAction(new ActionINodeDestroyableArmorEnergeticMaxRemove(destroyable, this.buff.armorEnergic));
			}
		}
	}
}

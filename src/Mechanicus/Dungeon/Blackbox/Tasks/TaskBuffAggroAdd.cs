using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
	/// <summary>
	/// A unit drawing the enemies' attacks braces itself: its maximum physical and energetic
	/// armour go up by the buff's values, which TaskBuffAggroRemove takes back. The enemies held
	/// in its aggro range are found through the buff's area.
	/// </summary>
	public class TaskBuffAggroAdd : TaskBuff<BuffAggro>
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
				AddAction(new ActionINodeDestroyableArmorPhysicalMaxAdd(destroyable, this.buff.armorPhysical));
			}

			if (this.buff.armorEnergic != 0)
			{
				AddAction(new ActionINodeDestroyableArmorEnergeticMaxAdd(destroyable, this.buff.armorEnergic));
			}
		}
	}
}

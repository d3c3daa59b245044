/*
 * Conditional buff that applies only to a techpriest carrying no melee weapon.
 */
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffDominusBuff : Buff, IBuffConditionnal
{
	public bool ShouldApply(INodeBuffable nodeBuffable)
	{
		// Any node that is not a NodeTechpriest fails the cast and is refused.
		NodeTechpriest nodeTechpriest = nodeBuffable as NodeTechpriest;
		if (nodeTechpriest == null)
		{
			return false;
		}
		foreach (IEquipment item in nodeTechpriest.data.equipments.Gets())
		{
			EquipmentBehaviourModelCustomizeTechpriest equipmentBehaviourModelCustomizeTechpriest = item.Get<EquipmentBehaviourModelCustomizeTechpriest>();
			// One melee weapon is enough to refuse; items without the customize model are skipped,
			// so an empty equipment list yields true.
			if (equipmentBehaviourModelCustomizeTechpriest != null && equipmentBehaviourModelCustomizeTechpriest.IsMeleeWeapon())
			{
				return false;
			}
		}
		return true;
	}
}

/*
 * Applies only to equipment that carries a techpriest customize model reporting itself as a
 * weapon.
 */
using Mechanicus.Dungeon.Data.Equipments;

namespace Mechanicus.Dungeon.Data.Buffs;

public class BuffAutoCritical : Buff, IBuffSingleton
{
	public bool ShouldApply(IEquipment usedEquipment)
	{
		// Null equipment, or equipment without that model, yields false.
		if (usedEquipment != null)
		{
			EquipmentBehaviourModelCustomizeTechpriest equipmentBehaviourModelCustomizeTechpriest = usedEquipment.Get<EquipmentBehaviourModelCustomizeTechpriest>();
			if (equipmentBehaviourModelCustomizeTechpriest != null && equipmentBehaviourModelCustomizeTechpriest.IsWeapon())
			{
				return true;
			}
		}
		return false;
	}
}

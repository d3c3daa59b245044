/*
 * Supplies the consumable behaviour's maximum capacity as the parameter text.
 */
namespace Mechanicus.Dungeon.Data.Skills
{
    public class EquipmentI2LocBhvConsumableMax : EquipmentI2LocBehaviour<Equipments.EquipmentBehaviourConsumable>
    {
        protected override string GetValue()
        {
            return behaviour.GetMaxCapacity().ToString();
        }
    }
}

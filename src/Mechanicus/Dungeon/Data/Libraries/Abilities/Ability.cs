using Mechanicus.Dungeon.Data.Equipments;

namespace Mechanicus.Dungeon.Data.Libraries.Abilities
{
    /// <summary>
    /// An ability of a unit shown on an equipment button: equipment that belongs to the unit
    /// itself rather than being plugged in a slot, built from an Equipment asset like any other.
    /// </summary>
    public class Ability : EquipmentInstance
    {
        public Ability(Equipment equipment, bool useCache = false) : base(equipment, useCache)
        {
        }
    }
}

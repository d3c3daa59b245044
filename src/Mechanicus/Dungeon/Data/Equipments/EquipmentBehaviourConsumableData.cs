using System;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Saved stock of a consumable equipment.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourConsumableData
    {
        public int itemsInStock;
    }
}

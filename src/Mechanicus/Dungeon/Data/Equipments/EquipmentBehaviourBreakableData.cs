using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Saved wear of a breakable equipment: the uses it has left and whether it is broken.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourBreakableData
    {
        public int durability;

        public bool isBroken;

        /// <summary>
        /// Wears the equipment by nb uses; it breaks once no use is left. Returns whether it is
        /// broken.
        /// </summary>
        public bool Use(int nb = 1)
        {
            if (nb <= 0 || isBroken)
            {
                return isBroken;
            }

            durability = Mathf.Max(0, durability - nb);
            if (durability == 0)
            {
                isBroken = true;
            }

            return isBroken;
        }

        /// <summary>
        /// Mends the equipment with the given number of uses.
        /// </summary>
        public void Repair(int maxDurability)
        {
            durability = Mathf.Max(0, maxDurability);
            isBroken = durability == 0;
        }
    }
}

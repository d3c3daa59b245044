using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// The equipment a unit carries in battle, in the order it was given.
    /// </summary>
    [Serializable]
    public class EquipmentContainer
    {
        [SerializeField]
        private List<IEquipment> equipments = new List<IEquipment>();

        /// <summary>
        /// Null entries are dropped and an equipment already held is not added twice.
        /// </summary>
        public void Add(IEquipment equipment)
        {
            if (equipment == null || equipments.Contains(equipment))
            {
                return;
            }

            equipments.Add(equipment);
        }

        public IEnumerable<IEquipment> Gets()
        {
            foreach (IEquipment equipment in equipments)
            {
                yield return equipment;
            }
        }
    }
}

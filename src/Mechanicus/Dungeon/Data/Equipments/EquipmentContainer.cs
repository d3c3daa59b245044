using System;
using System.Collections.Generic;
using Mechanicus.Data.Customizations;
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

        public int Count
        {
            get
            {
                return equipments.Count;
            }
        }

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

        public void Add(IEnumerable<IEquipment> equipmentsToAdd)
        {
            if (equipmentsToAdd == null)
            {
                return;
            }

            foreach (IEquipment equipment in equipmentsToAdd)
            {
                Add(equipment);
            }
        }

        public bool Remove(IEquipment equipment)
        {
            return equipments.Remove(equipment);
        }

        public void Clear()
        {
            equipments.Clear();
        }

        public bool Contains(IEquipment equipment)
        {
            return equipments.Contains(equipment);
        }

        public IEnumerable<IEquipment> Gets()
        {
            foreach (IEquipment equipment in equipments)
            {
                yield return equipment;
            }
        }

        /// <summary>
        /// The first equipment worn in the slot, or null.
        /// </summary>
        public IEquipment Get(SLOT slot)
        {
            foreach (IEquipment equipment in equipments)
            {
                if (equipment.GetInfo() != null && equipment.GetInfo().Slot == slot)
                {
                    return equipment;
                }
            }

            return null;
        }
    }
}

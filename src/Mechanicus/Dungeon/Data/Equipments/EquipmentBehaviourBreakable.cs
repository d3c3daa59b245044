using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Equipment that wears out: it breaks after a number of uses and cannot be used any more
    /// until it is repaired. The wear is kept in an EquipmentBehaviourBreakableData and starts
    /// new.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourBreakable : IEquipmentBehaviour
    {
        /// <summary>
        /// Uses before the equipment breaks.
        /// </summary>
        [SerializeField]
        private int durabilityMax = 1;

        [NonSerialized]
        private IEquipment equipment;

        public int GetDurabilityMax()
        {
            return Mathf.Max(1, durabilityMax);
        }

        /// <summary>
        /// Wears the equipment by nb uses and returns whether it is now broken.
        /// </summary>
        public bool Use(int nb = 1)
        {
            EquipmentBehaviourBreakableData data = GetData();
            return data != null && data.Use(nb);
        }

        /// <summary>
        /// Brings the equipment back to all its uses.
        /// </summary>
        public void Repair()
        {
            EquipmentBehaviourBreakableData data = GetData();
            if (data != null)
            {
                data.Repair(GetDurabilityMax());
            }
        }

        private EquipmentBehaviourBreakableData GetData()
        {
            return equipment != null ? equipment.GetData<EquipmentBehaviourBreakableData>() : null;
        }

        /// <summary>
        /// A fresh equipment starts new.
        /// </summary>
        void IEquipmentBehaviour.Initialize(IEquipment equipment)
        {
            this.equipment = equipment;
            Repair();
        }

        /// <summary>
        /// A loaded equipment keeps its saved wear.
        /// </summary>
        void IEquipmentBehaviour.Load(IEquipment equipment)
        {
            this.equipment = equipment;
        }

        Type IEquipmentBehaviour.GetDataType()
        {
            return typeof(EquipmentBehaviourBreakableData);
        }

        IEnumerable<ISkill> IEquipmentBehaviour.GetAdditionalSkills()
        {
            yield break;
        }
    }
}

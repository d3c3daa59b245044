using System;
using System.Collections.Generic;
using Mechanicus.Data.Customizations;
using Mechanicus.Dungeon.Data.Skills;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Equipment a techpriest can plug in: the slots it fits, the energy it takes, and the part of
    /// the techpriest model that shows it (slot item, kind and level).
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourModelCustomizeTechpriest : IEquipmentBehaviour
    {
        [SerializeField]
        private List<SLOT> availableSlots = new List<SLOT>();

        [SerializeField]
        private SLOT_ITEM slotItem = SLOT_ITEM.DEFAULT;

        [SerializeField]
        private EQUIPMENT equipmentType = EQUIPMENT.NONE;

        [SerializeField]
        private EQUIPMENT_LEVEL equipmentLevel = EQUIPMENT_LEVEL.LVL_1;

        /// <summary>
        /// Energy of the techpriest the equipment takes while plugged.
        /// </summary>
        [SerializeField]
        private int plugCost;

        /// <summary>
        /// A copy of the slots the equipment fits, in the asset's order.
        /// </summary>
        public List<SLOT> GetAvailableSlots()
        {
            return availableSlots != null ? new List<SLOT>(availableSlots) : new List<SLOT>();
        }

        public SLOT_ITEM GetSlotItem()
        {
            return slotItem;
        }

        public EQUIPMENT GetEquipmentType()
        {
            return equipmentType;
        }

        public EQUIPMENT_LEVEL GetEquipmentLevel()
        {
            return equipmentLevel;
        }

        public int GetPlugCost()
        {
            return plugCost;
        }

        /// <summary>
        /// Power axe and transonic blades.
        /// </summary>
        public bool IsMeleeWeapon()
        {
            return equipmentType == EQUIPMENT.POWER_AXE || equipmentType == EQUIPMENT.TRANSONIC_BLADES;
        }

        /// <summary>
        /// The pistols, rifles, blasters and other guns, from the arc pistol to the volkite
        /// blaster.
        /// </summary>
        public bool IsRangeWeapon()
        {
            return equipmentType >= EQUIPMENT.ARC_PISTOL && equipmentType <= EQUIPMENT.VOLKITE_BLASTER;
        }

        public bool IsWeapon()
        {
            return IsMeleeWeapon() || IsRangeWeapon();
        }

        void IEquipmentBehaviour.Initialize(IEquipment equipment)
        {
            if (availableSlots == null)
            {
                availableSlots = new List<SLOT>();
            }
        }

        void IEquipmentBehaviour.Load(IEquipment equipment)
        {
            if (availableSlots == null)
            {
                availableSlots = new List<SLOT>();
            }
        }

        Type IEquipmentBehaviour.GetDataType()
        {
            return null;
        }

        IEnumerable<ISkill> IEquipmentBehaviour.GetAdditionalSkills()
        {
            yield break;
        }
    }
}

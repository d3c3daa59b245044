/*
 * Base for localisation parameters computed from an equipment at display time. The chosen
 * PARAM_NAME, written as its enum name, becomes the parameter name.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Equipments;
using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
    [Serializable]
    public abstract class EquipmentI2LocDynamicValue
    {
        /// <summary>
        /// The explicit values fix the integer stored for each name in serialized data.
        /// </summary>
        public enum PARAM_NAME
        {
            CONSUMABLE_QTMAX = 0,
            OVERLOAD_CAPACITY = 1,
            RELOAD_CAPACITY = 2,
            CRITICAL = 3,
            DODGE = 4,
            INITIATIVE = 5,
            MOVEMENT = 6,
            ENERGY_DAMAGE = 7,
            HEAL = 8,
            ENERGY_ARMOR = 9,
            PHYSICAL_ARMOR = 10,
            PHYSICAL_DAMAGE = 11
        }

        [SerializeField]
        protected PARAM_NAME paramName;

        public abstract I2LocParamValue GetDynamicParam(IEquipment equipment, ref string valueUsedForPlural);

        /// <summary>
        /// Returns this so a new parameter can be configured inline.
        /// </summary>
        public EquipmentI2LocDynamicValue SetParamName(PARAM_NAME paramName)
        {
            this.paramName = paramName;
            return this;
        }
    }
}

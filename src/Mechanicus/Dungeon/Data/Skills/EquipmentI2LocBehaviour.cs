/*
 * Dynamic localisation parameter whose value is read from the equipment's behaviour of type T and
 * formatted by the subclass's GetValue.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Equipments;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
    public abstract class EquipmentI2LocBehaviour<T> : EquipmentI2LocDynamicValue
        where T : class, IEquipmentBehaviour
    {
        protected T behaviour;

        public override I2LocParamValue GetDynamicParam(IEquipment equipment, ref string valueUsedForPlural)
        {
            I2LocParamValue data = new I2LocParamValue()
            {
                Name = paramName.ToString(),
            };
            {
                // With no equipment or no such behaviour, the parameter keeps its name but gets no
                // value, and the plural value is left untouched.
                if (equipment == null)
                {
                    return data;
                }

                // Kept in a field so that GetValue can read it.
                behaviour = equipment.Get<T>();
                if (behaviour == null)
                {
                    return data;
                }

                data.Value = GetValue();
                valueUsedForPlural = data.Value;
            }

            return data;
        }

        protected abstract string GetValue();
    }
}

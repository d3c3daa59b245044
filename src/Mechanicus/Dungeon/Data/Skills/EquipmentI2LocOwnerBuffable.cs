/*
 * Dynamic localisation parameter read from a buff of type T that the equipment's owner-buffable
 * behaviour holds. It walks from equipment to behaviour to buff. The first missing link returns a
 * parameter that has only its name and leaves the plural value unchanged. Once a buff is found,
 * the subclass's SetData fills both the value and the plural value.
 */
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Equipments;
using ZenveVik.I2Localization;
using Sirenix.Utilities;

namespace Mechanicus.Dungeon.Data.Skills
{
    public abstract class EquipmentI2LocOwnerBuffable<T> : EquipmentI2LocDynamicValue
        where T : Buff
    {
        public override I2LocParamValue GetDynamicParam(IEquipment equipment, ref string valueUsedForPlural)
        {
            I2LocParamValue data = new I2LocParamValue()
            {
                Name = paramName.ToString(),
            };
            {
                if (equipment == null)
                {
                    return data;
                }

                EquipmentBehaviourOwnerBuffable bhv = equipment.Get<EquipmentBehaviourOwnerBuffable>();
                if (bhv == null)
                {
                    return data;
                }

                T buff = bhv.GetBuff<T>();
                if (buff == null)
                {
                    return data;
                }

                SetData(buff, ref data, ref valueUsedForPlural);
            }

            return data;
        }

        protected abstract void SetData([NotNull] T buff, ref I2LocParamValue data, ref string valueUsedForPlural);
    }
}

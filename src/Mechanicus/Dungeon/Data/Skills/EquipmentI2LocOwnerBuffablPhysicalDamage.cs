/*
 * Supplies the owner buff's added physical damage as the parameter text, and the same text as the
 * plural value.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Data.Skills
{
    public class EquipmentI2LocOwnerBuffablPhysicalDamage : EquipmentI2LocOwnerBuffable<BuffPhysicalDamage>
    {
        protected override void SetData(BuffPhysicalDamage buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value = buff.damageAdded.ToString();
            valueUsedForPlural = data.Value;
        }
    }
}

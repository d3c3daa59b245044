/*
 * Supplies the owner buff's armorMelee value as the parameter text, and the same text as the
 * plural value.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Data.Skills
{
    public class EquipmentI2LocOwnerBuffableUpdateArmorPhysicalMax : EquipmentI2LocOwnerBuffable<BuffUpdateArmorPhysicalMax>
    {
        protected override void SetData(BuffUpdateArmorPhysicalMax buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value = buff.armorMelee.ToString();
            valueUsedForPlural = data.Value;
        }
    }
}

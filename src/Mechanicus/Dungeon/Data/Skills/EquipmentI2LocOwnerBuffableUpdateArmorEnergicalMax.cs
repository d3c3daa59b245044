/*
 * Supplies the owner buff's armorEnergical value as the parameter text, and the same text as the
 * plural value.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Data.Skills
{
    public class EquipmentI2LocOwnerBuffableUpdateArmorEnergicalMax : EquipmentI2LocOwnerBuffable<BuffUpdateArmorEnergicalMax>
    {
        protected override void SetData(BuffUpdateArmorEnergicalMax buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value = buff.armorEnergical.ToString();
            valueUsedForPlural = data.Value;
        }
    }
}

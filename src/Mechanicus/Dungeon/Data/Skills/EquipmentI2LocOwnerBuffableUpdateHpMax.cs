/*
 * Supplies the owner buff's hp value as the parameter text, and the same text as the plural value.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Data.Skills
{
    public class EquipmentI2LocOwnerBuffableUpdateHpMax: EquipmentI2LocOwnerBuffable<BuffUpdateHpMax>
    {
        protected override void SetData(BuffUpdateHpMax buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            data.Value = buff.hp.ToString();
            valueUsedForPlural = data.Value;
        }
    }
}

/*
 * Supplies a critical value from the owner's generic buff. Only the first AttributeCritical among
 * its modifiers is read; it is cast to int and used as both the parameter text and the plural
 * value. With no such modifier, both become empty strings.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
using System.Linq;

namespace Mechanicus.Dungeon.Data.Skills
{
    public class EquipmentI2LocOwnerBuffableGenericCritical : EquipmentI2LocOwnerBuffable<BuffGeneric>
    {
        protected override void SetData(BuffGeneric buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            var critics = buff.GetModifiers().FilterCast<AttributeCritical>();
            if (critics == null)
            {
                data.Value = string.Empty;
                valueUsedForPlural = data.Value;
                return;
            }

            AttributeCritical critic = critics.FirstOrDefault();
            if (critic == null)
            {
                data.Value = string.Empty;
                valueUsedForPlural = data.Value;
                return;
            }

            data.Value = ((int)critic.GetValue()).ToString();
            valueUsedForPlural = data.Value;
        }
    }
}

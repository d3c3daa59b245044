/*
 * Supplies the initiative value from the owner's initiative buff. The first AttributeInitiative
 * among the buff's modifiers is cast to int and used as both the parameter text and the plural
 * value. With no such modifier, both become empty strings.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
using System.Linq;

namespace Mechanicus.Dungeon.Data.Skills
{
    public class EquipmentI2LocOwnerBuffableInitiative : EquipmentI2LocOwnerBuffable<BuffInitiative>
    {
        protected override void SetData(BuffInitiative buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            var critics = buff.GetModifiers().FilterCast<AttributeInitiative>();
            if (critics == null)
            {
                data.Value = string.Empty;
                valueUsedForPlural = data.Value;
                return;
            }

            AttributeInitiative critic = critics.FirstOrDefault();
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

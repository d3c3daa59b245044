/*
 * Supplies the movement value from the owner's movement buff. The first AttributeMovementRangeMax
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
    public class EquipmentI2LocOwnerBuffableMovement : EquipmentI2LocOwnerBuffable<BuffMovement>
    {
        protected override void SetData(BuffMovement buff, ref I2LocParamValue data, ref string valueUsedForPlural)
        {
            var critics = buff.GetModifiers().FilterCast<AttributeMovementRangeMax>();
            if (critics == null)
            {
                data.Value = string.Empty;
                valueUsedForPlural = data.Value;
                return;
            }

            AttributeMovementRangeMax critic = critics.FirstOrDefault();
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

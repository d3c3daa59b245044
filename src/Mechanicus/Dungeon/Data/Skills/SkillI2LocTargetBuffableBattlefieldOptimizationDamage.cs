/*
 * Shows the first AttributeDamage modifier of a BuffBattlefieldOptimization buff as whole-number
 * text. Both the parameter and the plural value are empty strings when no such modifier exists.
 */
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
using System.Linq;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetBuffableBattlefieldOptimizationDamage : SkillI2LocTargetBuffable<BuffBattlefieldOptimization>
	{
		protected override void SetData(BuffBattlefieldOptimization buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			var damage = buff.GetModifiers().FilterCast<AttributeDamage>();
			if (damage == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}

			// Null here means the buff carries no damage modifier.
			AttributeDamage attr = damage.FirstOrDefault();
			if(attr == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}

			// The cast to int drops any fractional part of the attribute value before it is
			// formatted.
			data.Value            = ((int) attr.GetValue()).ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

/*
 * Shows the first AttributeDamage modifier of a BuffStimulate buff as whole-number text. Both the
 * parameter and the plural value are empty when no such modifier exists.
 */
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
using System.Linq;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetBuffableStimulateDamage : SkillI2LocTargetBuffable<BuffStimulate>
	{
		protected override void SetData(BuffStimulate buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			var damage = buff.GetModifiers().FilterCast<AttributeDamage>();
			if (damage == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}

			// Null here means the buff has no damage modifier.
			AttributeDamage attr = damage.FirstOrDefault();
			if(attr == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}

			// The value is cast to int, which drops any fractional part, before formatting.
			data.Value            = ((int) attr.GetValue()).ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

/*
 * Shows the first AttributeDamage modifier of a BuffGeneric buff as whole-number text. If none
 * exists, both the parameter and the plural value become empty.
 */
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
using System.Linq;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetBuffableGenericDamage : SkillI2LocTargetBuffable<BuffGeneric>
	{
		protected override void SetData(BuffGeneric buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			var damage = buff.GetModifiers().FilterCast<AttributeDamage>();
			if (damage == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}
			
			// Null means the buff has no damage modifier.
			AttributeDamage attr = damage.FirstOrDefault();
			if(attr == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}

			// The attribute value is cast to int, which drops any fractional part, and then
			// formatted.
			data.Value            = ((int) attr.GetValue()).ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

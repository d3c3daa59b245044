/*
 * Shows the first AttributeCritical modifier of a BuffGeneric buff as whole-number text. If there
 * is no such modifier, both the parameter and the plural value are set to empty strings.
 */
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
using System.Linq;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetBuffableGenericCritical : SkillI2LocTargetBuffable<BuffGeneric>
	{
		protected override void SetData(BuffGeneric buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			var critical = buff.GetModifiers().FilterCast<AttributeCritical>();
			if (critical == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}
			
			// Only the first critical modifier is used; any later ones are ignored.
			AttributeCritical attr = critical.FirstOrDefault();
			if(attr == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}

			// The int cast drops fractions, so 7.9 would display as "7".
			data.Value            = ((int) attr.GetValue()).ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

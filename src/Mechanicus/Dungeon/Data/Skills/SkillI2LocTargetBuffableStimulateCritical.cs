/*
 * Shows the first AttributeCritical modifier of a BuffStimulate buff as whole-number text. When
 * the modifier is absent, the parameter and the plural value are both set to empty strings.
 */
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
using System.Linq;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetBuffableStimulateCritical : SkillI2LocTargetBuffable<BuffStimulate>
	{
		protected override void SetData(BuffStimulate buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			var critical = buff.GetModifiers().FilterCast<AttributeCritical>();
			if (critical == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}
			
			// Only the first matching modifier counts.
			AttributeCritical attr = critical.FirstOrDefault();
			if(attr == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}

			// The int cast drops any fraction, so 3.5 would show as "3".
			data.Value            = ((int) attr.GetValue()).ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

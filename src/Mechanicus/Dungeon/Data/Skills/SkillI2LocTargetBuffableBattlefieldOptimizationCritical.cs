/*
 * Shows the first AttributeCritical modifier of a BuffBattlefieldOptimization buff as whole-number
 * text. If no such modifier is found, both the parameter and the plural value become empty
 * strings.
 */
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
using System.Linq;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetBuffableBattlefieldOptimizationCritical : SkillI2LocTargetBuffable<BuffBattlefieldOptimization>
	{
		protected override void SetData(BuffBattlefieldOptimization buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			var critical = buff.GetModifiers().FilterCast<AttributeCritical>();
			if (critical == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}
			
			// FirstOrDefault gives null when no modifier of this type exists, which leads to the
			// empty-text branch.
			AttributeCritical attr = critical.FirstOrDefault();
			if(attr == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}

			// The int cast drops any fraction, so a value of 12.7 would show as "12".
			data.Value            = ((int) attr.GetValue()).ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

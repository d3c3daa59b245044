/*
 * Shows the first AttributeMovementRangeMax modifier of a BuffStimulate buff as whole-number text.
 * When there is no such modifier, the parameter and the plural value become empty strings.
 */
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
using System.Linq;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetBuffableStimulateMovement : SkillI2LocTargetBuffable<BuffStimulate>
	{
		protected override void SetData(BuffStimulate buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			var movement = buff.GetModifiers().FilterCast<AttributeMovementRangeMax>();
			if (movement == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}
			
			// Null means the buff has no maximum movement range modifier.
			AttributeMovementRangeMax attr = movement.FirstOrDefault();
			if(attr == null)
			{
				data.Value            = string.Empty;
				valueUsedForPlural    = data.Value;
				return;
			}

			// The int cast drops any fraction, so 2.6 would show as "2".
			data.Value            = ((int) attr.GetValue()).ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

/*
 * Shows the maximum movement range bonus of an escape buff in localized skill text, falling back
 * to "0" when the buff has no such modifier.
 */
using System.Linq;
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeEscape : SkillI2LocOwnerBuffableInitialize<BuffEscape>
	{
		protected override void SetData(BuffEscape buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// Only the first AttributeMovementRangeMax among the modifiers is read. A null result
			// means none exists, and the cast of null is harmless.
			AttributeMovementRangeMax attributeMovementRangeMax = (AttributeMovementRangeMax)buff.GetModifiers().FirstOrDefault((Attribute a) => a is AttributeMovementRangeMax);
			if (attributeMovementRangeMax != null)
			{
				int num = (int)attributeMovementRangeMax.GetValue(null);
				data.Value = num.ToString();
			}
			else
			{
				data.Value = "0";
			}
			// Both branches reach this line, so the plural value always matches whatever text was
			// written.
			valueUsedForPlural = data.Value;
		}
	}
}

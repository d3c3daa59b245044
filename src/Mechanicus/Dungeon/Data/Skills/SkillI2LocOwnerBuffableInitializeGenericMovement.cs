/*
 * Reads the first maximum-movement-range attribute among a generic buff's modifiers and writes its
 * value, cast to int, as text for the localization parameter.
 */
using System.Linq;
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeGenericMovement : SkillI2LocOwnerBuffableInitialize<BuffGeneric>
	{
		protected override void SetData(BuffGeneric buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			var enumerable = buff.GetModifiers().FilterCast<AttributeMovementRangeMax>();
			// A null sequence here, or a missing element in the next check, leaves both the
			// parameter and the plural value empty rather than showing a number.
			if (enumerable == null)
			{
				data.Value = string.Empty;
				valueUsedForPlural = data.Value;
				return;
			}
			AttributeMovementRangeMax attributeMovementRangeMax = enumerable.FirstOrDefault();
			if (attributeMovementRangeMax == null)
			{
				data.Value = string.Empty;
				valueUsedForPlural = data.Value;
				return;
			}
			int num = (int)attributeMovementRangeMax.GetValue(null);
			data.Value = num.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

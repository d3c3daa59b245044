/*
 * Reads the first damage attribute among a generic buff's modifiers and writes its value, cast to
 * int, into the localization parameter and the plural value.
 */
using System.Linq;
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeGenericDamage : SkillI2LocOwnerBuffableInitialize<BuffGeneric>
	{
		protected override void SetData(BuffGeneric buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			var enumerable = buff.GetModifiers().FilterCast<AttributeDamage>();
			// Whether the filtered sequence is null or holds no AttributeDamage, the result is the
			// same: both outputs become an empty string and the method returns early.
			if (enumerable == null)
			{
				data.Value = string.Empty;
				valueUsedForPlural = data.Value;
				return;
			}
			AttributeDamage attributeDamage = enumerable.FirstOrDefault();
			if (attributeDamage == null)
			{
				data.Value = string.Empty;
				valueUsedForPlural = data.Value;
				return;
			}
			int num = (int)attributeDamage.GetValue(null);
			data.Value = num.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

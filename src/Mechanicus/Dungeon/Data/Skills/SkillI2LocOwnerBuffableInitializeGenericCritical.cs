/*
 * Reads the first critical attribute among a generic buff's modifiers and shows its value in
 * localized skill text, cast to a whole number.
 */
using System.Linq;
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeGenericCritical : SkillI2LocOwnerBuffableInitialize<BuffGeneric>
	{
		protected override void SetData(BuffGeneric buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			var enumerable = buff.GetModifiers().FilterCast<AttributeCritical>();
			// This guard and the next both write an empty string to the parameter and the plural
			// value and then return, so no number is produced when no critical modifier is found.
			if (enumerable == null)
			{
				data.Value = string.Empty;
				valueUsedForPlural = data.Value;
				return;
			}
			AttributeCritical attributeCritical = enumerable.FirstOrDefault();
			if (attributeCritical == null)
			{
				data.Value = string.Empty;
				valueUsedForPlural = data.Value;
				return;
			}
			int num = (int)attributeCritical.GetValue(null);
			data.Value = num.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

/*
 * Shows the first range modifier of a traveller buff in localized skill text as a whole number,
 * and the plural value copies that string.
 */
using System.Linq;
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeTravellerRange : SkillI2LocOwnerBuffableInitialize<BuffTraveller>
	{
		protected override void SetData(BuffTraveller buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// First throws InvalidOperationException unless the buff has an AttributeRange
			// modifier, so one must be present.
			var range = buff.GetModifiers().OfType<AttributeRange>().First();
			int num = (int)range.GetValue(null);
			data.Value = num.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

/*
 * Shows the first damage modifier of a traveller buff in localized skill text as a whole number,
 * and the plural value copies that string.
 */
using System.Linq;
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeTravellerDamage : SkillI2LocOwnerBuffableInitialize<BuffTraveller>
	{
		protected override void SetData(BuffTraveller buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// First throws InvalidOperationException unless the buff has an AttributeDamage
			// modifier, so one must be present.
			var damage = buff.GetModifiers().OfType<AttributeDamage>().First();
			int num = (int)damage.GetValue(null);
			data.Value = num.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

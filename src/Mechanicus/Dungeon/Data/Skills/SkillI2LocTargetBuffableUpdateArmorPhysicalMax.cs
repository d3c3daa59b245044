/*
 * Writes the armorMelee value of the target's BuffUpdateArmorPhysicalMax buff into the parameter,
 * and uses that text as the plural value.
 */
using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetBuffableUpdateArmorPhysicalMax : SkillI2LocTargetBuffable<BuffUpdateArmorPhysicalMax>
	{
		protected override void SetData(BuffUpdateArmorPhysicalMax buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value            = buff.armorMelee.ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

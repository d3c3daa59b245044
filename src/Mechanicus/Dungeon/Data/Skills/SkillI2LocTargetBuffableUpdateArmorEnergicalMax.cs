/*
 * Writes the armorEnergical value of the target's BuffUpdateArmorEnergicalMax buff into the
 * parameter, and uses that text as the plural value.
 */
using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetBuffableUpdateArmorEnergicalMax : SkillI2LocTargetBuffable<BuffUpdateArmorEnergicalMax>
	{
		protected override void SetData(BuffUpdateArmorEnergicalMax buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value            = buff.armorEnergical.ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

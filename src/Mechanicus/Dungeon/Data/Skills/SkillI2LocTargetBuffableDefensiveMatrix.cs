/*
 * Puts the defensive matrix buff's dodgePercent into the parameter as text and also uses it as the
 * plural value.
 */
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetBuffableDefensiveMatrix : SkillI2LocTargetBuffable<BuffDefensiveMatrix>
	{
		protected override void SetData(BuffDefensiveMatrix buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value            = buff.dodgePercent.ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

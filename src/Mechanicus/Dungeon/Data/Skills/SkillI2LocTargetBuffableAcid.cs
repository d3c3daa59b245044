/*
 * Puts the acid buff's damagePerTurn into the parameter and the plural value, reading the buff
 * through the skill's target buffable behaviour.
 */
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetBuffableAcid : SkillI2LocTargetBuffable<BuffAcid>
	{
		protected override void SetData(BuffAcid buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value            = buff.damagePerTurn.ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

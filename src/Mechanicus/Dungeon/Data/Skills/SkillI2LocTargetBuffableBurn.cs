/*
 * Puts the burn buff's damagePerTurn into the parameter and uses the same text for plural
 * selection.
 */
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetBuffableBurn : SkillI2LocTargetBuffable<BuffBurn>
	{
		protected override void SetData(BuffBurn buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value            = buff.damagePerTurn.ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

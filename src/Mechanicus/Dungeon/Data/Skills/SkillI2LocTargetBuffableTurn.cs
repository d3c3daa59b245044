/*
 * Generic base that writes any target buff's nbTurn value into the parameter and uses it as the
 * plural value.
 */
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Data.Skills
{
	public abstract class SkillI2LocTargetBuffableTurn<T> : SkillI2LocTargetBuffable<T>
		where T : Buff
	{
		protected override void SetData(T buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value            = buff.nbTurn.ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

/*
 * Writes the points per turn of the begin-turn repair buff into the localization parameter as
 * text, and also uses that string for plural selection.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeRepairPerTurnBeginTurn : SkillI2LocOwnerBuffableInitialize<BuffRepairPerTurnBeginTurn>
	{
		protected override void SetData(BuffRepairPerTurnBeginTurn buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.pointPerTurn.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

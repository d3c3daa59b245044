/*
 * Writes the repair-per-turn buff's points per turn into the localization parameter as text, and
 * the same string selects the plural.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeRepairPerTurn : SkillI2LocOwnerBuffableInitialize<BuffRepairPerTurn>
	{
		protected override void SetData(BuffRepairPerTurn buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.pointPerTurn.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

/*
 * Writes the fast XP buff's percentage of experience to add into the localization parameter as
 * text, and reuses that string for plural selection.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeFastXP : SkillI2LocOwnerBuffableInitialize<BuffFastXP>
	{
		protected override void SetData(BuffFastXP buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.xpPercentToAdd.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

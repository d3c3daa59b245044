/*
 * Writes the damage bonus reported by the servoskull teleport buff's GetNbDmg into the
 * localization parameter, and reuses that string for plural selection.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeServoskullTpBuff : SkillI2LocOwnerBuffableInitialize<BuffServoskullTpBuff>
	{
		protected override void SetData(BuffServoskullTpBuff buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			var num = buff.GetNbDmg();
			data.Value = num.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

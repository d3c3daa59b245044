/*
 * Writes the movement bonus reported by the servoskull troop buff's GetNbMove into the
 * localization parameter as text, and reuses that string for plural selection.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeServoskullTroopBuffMove : SkillI2LocOwnerBuffableInitialize<BuffServoskullTroopBuff>
	{
		protected override void SetData(BuffServoskullTroopBuff buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			var num = buff.GetNbMove();
			data.Value = num.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

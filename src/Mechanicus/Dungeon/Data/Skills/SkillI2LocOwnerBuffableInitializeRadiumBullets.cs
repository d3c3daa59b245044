/*
 * Writes the radium bullets buff's damage per attack into the localization parameter as text, and
 * that string also picks the plural form.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeRadiumBullets : SkillI2LocOwnerBuffableInitialize<BuffRadiumBullets>
	{
		protected override void SetData(BuffRadiumBullets buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.damagePerAttack.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

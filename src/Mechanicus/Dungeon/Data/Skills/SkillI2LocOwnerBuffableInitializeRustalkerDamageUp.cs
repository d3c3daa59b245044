/*
 * Writes the Sicarian Rustalker buff's damageUpAfterAttack value into the localization parameter
 * as text, and reuses the same string for plural selection.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeRustalkerDamageUp : SkillI2LocOwnerBuffableInitialize<BuffSicarianRustalkerDamageUpAfterAttack>
	{
		protected override void SetData(BuffSicarianRustalkerDamageUpAfterAttack buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.damageUpAfterAttack.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

/*
 * Writes the Sicarian Rustalker buff's criticalUpAfterAttack value into the localization parameter
 * as text, and reuses that string for choosing the plural wording.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeRustalkerCriticalUp : SkillI2LocOwnerBuffableInitialize<BuffSicarianRustalkerCriticalUpAfterAttack>
	{
		protected override void SetData(BuffSicarianRustalkerCriticalUpAfterAttack buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.criticalUpAfterAttack.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

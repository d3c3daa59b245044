/*
 * Writes the enhanced scanner buff's cooldown reduction into the localization parameter as text,
 * and reuses that string for plural selection.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeEnhancedScannerCooldown : SkillI2LocOwnerBuffableInitialize<BuffEnhancedScanner>
	{
		protected override void SetData(BuffEnhancedScanner buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.cooldownReduction.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

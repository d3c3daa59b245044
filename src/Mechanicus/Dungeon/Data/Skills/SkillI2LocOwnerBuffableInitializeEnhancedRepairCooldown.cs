/*
 * Writes the enhanced repair buff's cooldown reduction into the localization parameter as text,
 * and reuses that string to choose singular or plural wording.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeEnhancedRepairCooldown : SkillI2LocOwnerBuffableInitialize<BuffEnhancedRepair>
	{
		protected override void SetData(BuffEnhancedRepair buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.cooldownReduction.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

/*
 * Writes the enhanced sanctus canister buff's cooldown reduction into the localization parameter
 * as text, and reuses that string for plural selection.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeEnhancedSanctusCanisterCooldown : SkillI2LocOwnerBuffableInitialize<BuffEnhancedSanctusCanister>
	{
		protected override void SetData(BuffEnhancedSanctusCanister buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.cooldownReduction.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

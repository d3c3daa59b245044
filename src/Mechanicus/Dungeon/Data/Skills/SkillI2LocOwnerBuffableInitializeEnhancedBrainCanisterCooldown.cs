/*
 * Writes the enhanced brain canister buff's cooldown reduction into the localization parameter as
 * text, and passes the identical string on for plural selection.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeEnhancedBrainCanisterCooldown : SkillI2LocOwnerBuffableInitialize<BuffEnhancedBrainCanister>
	{
		protected override void SetData(BuffEnhancedBrainCanister buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.cooldownReduction.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

/*
 * Writes the enhanced refractor shield buff's strength into the localization parameter as text,
 * and the identical string also drives plural selection.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeEnhancedRefractorShieldStrength : SkillI2LocOwnerBuffableInitialize<BuffEnhancedRefractorShield>
	{
		protected override void SetData(BuffEnhancedRefractorShield buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.strength.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

/*
 * Writes the energy armor max buff's armorEnergical value into the localization parameter as text,
 * and reuses the identical string for plural selection.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeUpdateEnergicalArmor : SkillI2LocOwnerBuffableInitialize<BuffUpdateArmorEnergicalMax>
	{
		protected override void SetData(BuffUpdateArmorEnergicalMax buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.armorEnergical.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

/*
 * Finds the energy-armor-max update among the troop buff's player buffs and writes its armor value
 * as text to the parameter and the plural value.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeTroopsBuffArmorEnergical : SkillI2LocOwnerBuffableInitialize<BuffUnitBuffPlayer>
	{
		protected override void SetData(BuffUnitBuffPlayer buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// The list must hold a BuffPlayerUpdateArmorEnergeticMax. Find returns null otherwise,
			// and reading armorEnergical on the next line then throws.
			BuffPlayerUpdateArmorEnergeticMax buffPlayerUpdateArmorEnergeticMax = (BuffPlayerUpdateArmorEnergeticMax)buff.buffPlayers.Find((BuffPlayer b) => b is BuffPlayerUpdateArmorEnergeticMax);
			data.Value = buffPlayerUpdateArmorEnergeticMax.armorEnergical.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

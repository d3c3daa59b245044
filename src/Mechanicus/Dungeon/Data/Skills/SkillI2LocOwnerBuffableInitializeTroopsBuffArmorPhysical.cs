/*
 * Finds the physical-armor-max update among the troop buff's player buffs and writes its armor
 * value as text to the parameter and the plural value.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeTroopsBuffArmorPhysical : SkillI2LocOwnerBuffableInitialize<BuffUnitBuffPlayer>
	{
		protected override void SetData(BuffUnitBuffPlayer buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// The list must hold a BuffPlayerUpdateArmorPhysicalMax. Find returns null otherwise,
			// and reading armorPhysical on the next line then throws.
			BuffPlayerUpdateArmorPhysicalMax buffPlayerUpdateArmorPhysicalMax = (BuffPlayerUpdateArmorPhysicalMax)buff.buffPlayers.Find((BuffPlayer b) => b is BuffPlayerUpdateArmorPhysicalMax);
			data.Value = buffPlayerUpdateArmorPhysicalMax.armorPhysical.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

/*
 * Finds the damage update among the troop buff's player buffs and writes its damage value as text
 * to the parameter and the plural value.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeTroopsBuffDamage : SkillI2LocOwnerBuffableInitialize<BuffUnitBuffPlayer>
	{
		protected override void SetData(BuffUnitBuffPlayer buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// Find returns null when no BuffPlayerUpdateDamage is present, and reading damage on
			// the next line then throws.
			BuffPlayerUpdateDamage buffPlayerUpdateDamage = (BuffPlayerUpdateDamage)buff.buffPlayers.Find((BuffPlayer b) => b is BuffPlayerUpdateDamage);
			data.Value = buffPlayerUpdateDamage.damage.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

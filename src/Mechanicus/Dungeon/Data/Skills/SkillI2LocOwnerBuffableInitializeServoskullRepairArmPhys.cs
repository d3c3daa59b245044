/*
 * Takes the physical armor amount from the servoskull repair buff through GetNbArmorPhys and
 * writes it as text to the parameter and the plural value.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeServoskullRepairArmPhys : SkillI2LocOwnerBuffableInitialize<BuffServoskullRepair>
	{
		protected override void SetData(BuffServoskullRepair buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			var num = buff.GetNbArmorPhys();
			data.Value = num.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

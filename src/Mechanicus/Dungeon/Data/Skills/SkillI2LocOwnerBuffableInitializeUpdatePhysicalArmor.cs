/*
 * Fills a localization parameter with a BuffUpdateArmorPhysicalMax buff's armorMelee value and
 * uses that same text as the plural value.
 */
using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeUpdatePhysicalArmor : SkillI2LocOwnerBuffableInitialize<BuffUpdateArmorPhysicalMax>
	{
		public SkillI2LocOwnerBuffableInitializeUpdatePhysicalArmor()
		{
		}

		protected override void SetData(BuffUpdateArmorPhysicalMax buff, ref ZenveVik.I2Localization.I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value            = buff.armorMelee.ToString();
			valueUsedForPlural    = data.Value;
		}
	}
}

/*
 * Asks the servoskull attack buff for its damage count through GetNbDamage and writes it as text
 * to both the localization parameter and the plural value.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeServoskullAttack : SkillI2LocOwnerBuffableInitialize<BuffServoskullAttack>
	{
		protected override void SetData(BuffServoskullAttack buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			var num = buff.GetNbDamage();
			data.Value = num.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

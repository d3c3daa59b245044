/*
 * Shows one more than the servoskull extract buff's maximum collections per turn in localized
 * text, and the plural form follows that same number.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeServoskullExtractCognition : SkillI2LocOwnerBuffableInitialize<BuffServoskullExtract>
	{
		protected override void SetData(BuffServoskullExtract buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// The displayed number is offset by one; for example, a maximum of 2 per turn is shown
			// as "3".
			var num = 1 + buff.GetMaxCollectPerTurn();
			data.Value = num.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

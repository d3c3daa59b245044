/*
 * Writes the knowledge buff's criticalPerMissingHp value into the localization parameter as text,
 * and reuses that string for plural selection.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeKnowledge : SkillI2LocOwnerBuffableInitialize<BuffKnowledge>
	{
		protected override void SetData(BuffKnowledge buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.criticalPerMissingHp.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

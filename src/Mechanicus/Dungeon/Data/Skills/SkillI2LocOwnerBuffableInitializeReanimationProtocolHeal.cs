/*
 * Writes the heal amount of the reanimation protocol begin-turn buff into the localization
 * parameter as text, and uses the same string for plural selection.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeReanimationProtocolHeal : SkillI2LocOwnerBuffableInitialize<BuffReanimationProtocolBeginTurn>
	{
		protected override void SetData(BuffReanimationProtocolBeginTurn buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.reanimationHeal.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

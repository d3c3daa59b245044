/*
 * Writes the flesh protocol buff's damage count into the localization parameter as text, and the
 * same string selects the plural form.
 */
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeFleshProtocolDamage : SkillI2LocOwnerBuffableInitialize<BuffFleshProtocol>
	{
		protected override void SetData(BuffFleshProtocol buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.nbDamage.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

/*
 * Shows the first maximum-movement-range modifier of a traveller buff in localized skill text as a
 * whole number, and the plural value copies that string.
 */
using System.Linq;
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeTravellerMovementRangeMax : SkillI2LocOwnerBuffableInitialize<BuffTraveller>
	{
		protected override void SetData(BuffTraveller buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// First throws InvalidOperationException unless the buff carries an
			// AttributeMovementRangeMax modifier, so one is required.
			var movementRangeMax = buff.GetModifiers().OfType<AttributeMovementRangeMax>().First();
			int num = (int)movementRangeMax.GetValue(null);
			data.Value = num.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

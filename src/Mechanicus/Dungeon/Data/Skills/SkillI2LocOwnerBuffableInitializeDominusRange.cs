/*
 * Puts the first range modifier of a Dominus buff into the localization parameter as a whole
 * number, and reuses that same string to pick the plural form.
 */
using System.Linq;
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Sirenix.Utilities;
namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocOwnerBuffableInitializeDominusRange : SkillI2LocOwnerBuffableInitialize<BuffDominusBuff>
	{
		protected override void SetData(BuffDominusBuff buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// First throws InvalidOperationException when the buff has no AttributeRange modifier,
			// so the buff must carry one.
			AttributeRange attributeRange = buff.GetModifiers().OfType<AttributeRange>().First();
			int num = (int)attributeRange.GetValue(null);
			data.Value = num.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

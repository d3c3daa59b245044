/*
 * Shows the range of one target info entry from the skill's SkillBehaviourTarget. The entry is
 * chosen by targetInfoIndex. The text comes from the range's GetText. The plural value is the
 * range's Max, so a range whose maximum is 3 selects the plural form for 3.
 */
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetInfoRange : SkillI2LocDynamicValue
	{
		[SerializeField] private int targetInfoIndex;

		public override ZenveVik.I2Localization.I2LocParamValue GetDynamicParam(ISkill skill, ref string valueUsedForPlural)
		{
			ZenveVik.I2Localization.I2LocParamValue data = new ZenveVik.I2Localization.I2LocParamValue() {Name = paramName.ToString()};
			if (skill == null)
				return data;
			SkillBehaviourTarget behaviourTarget = skill.Get<SkillBehaviourTarget>();
			if (behaviourTarget == null)
				return data;
			var targetInfo = behaviourTarget.GetInfo(targetInfoIndex);
			if (targetInfo == null)
				return data;

			// The explicit cast requires the entry to implement ITargetResearcher; otherwise it
			// throws at runtime.
			data.Value            = ((ITargetResearcher) targetInfo).GetAreaRange().GetRange().GetText();
			valueUsedForPlural    = ((ITargetResearcher) targetInfo).GetAreaRange().GetRange().Max.ToString();
			
			return data;
		}
	}
}

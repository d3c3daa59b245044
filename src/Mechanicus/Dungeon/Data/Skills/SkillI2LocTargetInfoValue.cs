/*
 * Shows a value from one target info entry of the skill's SkillBehaviourTarget, chosen by
 * targetInfoIndex. Each value in the entry overwrites the previous one, so the last value wins. If
 * the entry has values 2 and 5, the result is 5's text, and 5's Max sets the plural value. With no
 * values, Value stays unset.
 */
using Mechanicus.Dungeon.Helpers;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	public class SkillI2LocTargetInfoValue : SkillI2LocDynamicValue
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

			// The explicit cast throws if the entry does not implement ITargetResearcher.
			foreach (SkillBehaviourTargetInfoValue targetInfoValue in ((ITargetResearcher) targetInfo).GetValues())
			{
				data.Value            = targetInfoValue.GetValue().GetText();
				valueUsedForPlural    = targetInfoValue.GetValue().Max.ToString();
			}

			return data;
		}
	}
}

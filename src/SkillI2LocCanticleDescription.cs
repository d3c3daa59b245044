/*
 * Builds one text from the translated description lines of every canticle reachable through the
 * skill's task behaviour, in list order. Each line is followed by a newline, so a non-empty result
 * ends with one. An empty canticle list yields an empty value, while a missing skill, task or list
 * leaves the value unset.
 */
using I2.Loc;
using ZenveVik.I2Localization;
using Mechanicus.Data.Canticles;
using Mechanicus.Dungeon.Data.Skills;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using System.Collections.Generic;
using UnityEngine;

public class SkillI2LocCanticleDescription : Mechanicus.Dungeon.Data.Skills.SkillI2LocDynamicValue
{
	public override I2LocParamValue GetDynamicParam(ISkill skill, ref string valueUsedForPlural)
	{
		I2LocParamValue data = new I2LocParamValue { Name = paramName.ToString() };

		if (skill == null)
			return data;

		var task = skill.Get<SkillBehaviourTask>();

		if (task == null)
			return data;

		List<Canticle> cantilces = task.GetAllCanticles();

		if (cantilces == null)
			return data;

		string cantilceTexts = string.Empty;

		foreach (var cantilce in cantilces)
		{
			foreach (var description in cantilce.GetDescription())
			{
				cantilceTexts += description.Translate() + "\n";
			}
		}
		data.Value = cantilceTexts;
		valueUsedForPlural = data.Value;
		return data;
	}
}

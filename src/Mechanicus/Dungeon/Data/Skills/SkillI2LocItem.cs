/*
 * Supplies a localization term and its parameters for a skill through ILocalizable. Initialize
 * must run first, because the dynamic parameters read from the linked skill. GetParams yields the
 * fixed parameters and then the skill-driven ones. Each step can overwrite the shared plural
 * value, so the value left after enumeration comes from the last parameter that set it.
 */
using System.Collections.Generic;
using ZenveVik.I2Localization;
using ZenveVik.Utils.I2Localization;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	[System.Serializable]
	public class SkillI2LocItem : global::ZenveVik.I2Localization.ILocalizable
	{
		private ISkill skill;
		[SerializeField, I2LocTermsPopup] private string                          term;
		[SerializeField]                  private List<I2LocParamValue>           termParams;
		[SerializeField]                  private List<SkillI2LocDynamicValue>    dynamicParams;
		/// <summary>
		/// Written during GetParams enumeration, so it is only current after the caller has
		/// iterated the parameters.
		/// </summary>
		private string valueUsedForPlural;

		public SkillI2LocItem()
		{
		}

		public SkillI2LocItem(string term, List<I2LocParamValue> termParams, List<SkillI2LocDynamicValue> dynamicParams)
		{
			this.term          = term;
			this.termParams    = termParams;
			this.dynamicParams = dynamicParams;
		}

		void global::ZenveVik.I2Localization.ILocalizable.Initialize(object linkedObject)
		{
			// The as-cast leaves skill null for a non-skill object, and the dynamic parameters
			// then return values with no Value set.
			skill = linkedObject as ISkill;
		}

		string global::ZenveVik.I2Localization.ILocalizable.GetTerm()
		{
			return term;
		}

		IEnumerable<I2LocParamValue> global::ZenveVik.I2Localization.ILocalizable.GetParams()
		{
			if (termParams != null)
			{
				foreach (var param in termParams)
				{
					valueUsedForPlural = param.Value;
					yield return param;
				}
			}

			if (dynamicParams != null)
			{
				foreach (var dynamicParam in dynamicParams)
				{
					// Passed by ref so a dynamic parameter can replace the plural value taken from
					// the fixed parameters.
					yield return dynamicParam.GetDynamicParam(skill, ref valueUsedForPlural);
				}
			}
		}

		string global::ZenveVik.I2Localization.ILocalizable.ValueUseForPlural
		{
			get { return valueUsedForPlural; }
			set { valueUsedForPlural = value; }
		}
	}
}

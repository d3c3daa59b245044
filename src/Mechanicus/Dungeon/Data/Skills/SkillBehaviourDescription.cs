using System.Collections.Generic;
using UnityEngine;
using ZenveVik.I2Localization;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Name term and description lines of the skill; the lines read their dynamic values from the
	/// skill they are bound to.
	/// </summary>
	public class SkillBehaviourDescription : SkillBehaviour
	{
		[I2LocTermsPopup]
		public string skillName;

		[SerializeField]
		private List<ILocalizable> descriptions = new List<ILocalizable>();

		public SkillBehaviourDescription()
		{
		}

		public SkillBehaviourDescription(string skillName, List<ILocalizable> descriptions)
		{
			this.skillName = skillName;
			this.descriptions = descriptions ?? new List<ILocalizable>();
		}

		/// <summary>
		/// The description lines in order, each bound to the skill (when there is one) before it
		/// is given.
		/// </summary>
		public IEnumerable<ILocalizable> GetDescription()
		{
			if (descriptions == null)
			{
				yield break;
			}

			foreach (ILocalizable description in descriptions)
			{
				if (description == null)
				{
					continue;
				}

				if (skill != null)
				{
					description.Initialize(skill);
				}

				yield return description;
			}
		}

		protected override void Initialize()
		{
			if (descriptions == null)
			{
				descriptions = new List<ILocalizable>();
				return;
			}

			foreach (ILocalizable description in descriptions)
			{
				if (description != null)
				{
					description.Initialize(skill);
				}
			}
		}
	}
}

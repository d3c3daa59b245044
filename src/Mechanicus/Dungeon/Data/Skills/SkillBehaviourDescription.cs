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

		/// <summary>
		/// The description lines in order, each bound to the skill (when there is one) before it
		/// is given, see Link.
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
					Link(description, skill);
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
					Link(description, skill);
				}
			}
		}

		/// <summary>
		/// Binds a line to what it reads: a line about equipment reads the equipment the skill
		/// comes from, any other line reads the skill.
		/// </summary>
		internal static void Link(ILocalizable line, ISkill skill)
		{
			if (line is EquipmentI2LocItem && skill != null && skill.GetEquipment() != null)
			{
				line.Initialize(skill.GetEquipment());
				return;
			}

			line.Initialize(skill);
		}
	}
}

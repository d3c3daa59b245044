using System.Collections.Generic;
using UnityEngine;
using ZenveVik.I2Localization;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Links a weapon skill to its machine spirit variant: while the machine spirit of the weapon
	/// is angry the skill is swapped for the variant, and back to the base skill once it calms
	/// down. Both assets carry this behaviour; the lines describe what the angry spirit does.
	/// </summary>
	public class SkillBehaviourMachineSpirit : SkillBehaviour
	{
		[SerializeField]
		private Skill baseSkill;

		[SerializeField]
		private Skill machineSpiritSkill;

		[SerializeField]
		private List<ILocalizable> descriptions = new List<ILocalizable>();

		/// <summary>
		/// The calm skill; the skill's own asset when none is set.
		/// </summary>
		public Skill GetBaseSkill()
		{
			if (baseSkill != null)
			{
				return baseSkill;
			}

			return skill != null ? skill.GetRefSkill() : null;
		}

		/// <summary>
		/// The angry variant; the skill's own asset when none is set.
		/// </summary>
		public Skill GetMachineSpiritSkill()
		{
			if (machineSpiritSkill != null)
			{
				return machineSpiritSkill;
			}

			return skill != null ? skill.GetRefSkill() : null;
		}

		/// <summary>
		/// The lines in order, each bound to the skill (when there is one) before it is given, see
		/// SkillBehaviourDescription.Link.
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
					SkillBehaviourDescription.Link(description, skill);
				}

				yield return description;
			}
		}

		protected override void Initialize()
		{
			if (descriptions == null)
			{
				descriptions = new List<ILocalizable>();
			}
		}
	}
}

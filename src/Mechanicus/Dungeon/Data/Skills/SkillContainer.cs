using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Skills of one owner in the order they were added. A skill can be disabled, which keeps it
	/// in the container but leaves it out of the enabled lists.
	/// </summary>
	[Serializable]
	public class SkillContainer
	{
		[SerializeField]
		private List<ISkill> skills = new List<ISkill>();

		[SerializeField]
		private HashSet<ISkill> disabledSkills = new HashSet<ISkill>();

		/// <summary>
		/// Null and already held skills are ignored, so a skill is listed once.
		/// </summary>
		public void Add(ISkill skill)
		{
			if (skill == null || skills.Contains(skill))
			{
				return;
			}

			skills.Add(skill);
		}

		public void Add(IEnumerable<ISkill> skillsToAdd)
		{
			if (skillsToAdd == null)
			{
				return;
			}

			foreach (ISkill skill in skillsToAdd)
			{
				Add(skill);
			}
		}

		public bool Contains(ISkill skill)
		{
			return skills.Contains(skill);
		}

		public bool IsEnabled(ISkill skill)
		{
			return skills.Contains(skill) && !disabledSkills.Contains(skill);
		}

		public List<ISkill> GetAllSkills()
		{
			return new List<ISkill>(skills);
		}

		public IEnumerable<ISkill> GetEnabledSkills()
		{
			foreach (ISkill skill in skills)
			{
				if (!disabledSkills.Contains(skill))
				{
					yield return skill;
				}
			}
		}

		/// <summary>
		/// Enabled skills that carry a behaviour of type T.
		/// </summary>
		public IEnumerable<ISkill> GetEnabledSkillsBehaviours<T>() where T : class, ISkillBehaviour
		{
			foreach (ISkill skill in GetEnabledSkills())
			{
				if (skill.Get<T>() != null)
				{
					yield return skill;
				}
			}
		}

		/// <summary>
		/// The first skill, enabled or not, whose tags include the given one; null if none has it.
		/// </summary>
		[CanBeNull]
		public ISkill Get(SkillBehaviourTag.TAG tag)
		{
			foreach (ISkill skill in skills)
			{
				SkillBehaviourTag behaviourTag = skill.GetBehaviourTag();
				if (behaviourTag != null && behaviourTag.Has(tag))
				{
					return skill;
				}
			}

			return null;
		}

		/// <summary>
		/// The skill tagged MOVE, or null for an owner that cannot move.
		/// </summary>
		[CanBeNull]
		public ISkill GetSkillMove()
		{
			return Get(SkillBehaviourTag.TAG.MOVE);
		}
	}
}

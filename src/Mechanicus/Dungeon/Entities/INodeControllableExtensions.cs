using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Helpers;
using ZenveVik.Utils;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// What a unit can still do in its turn, and its base attack.
	/// </summary>
	public static class INodeControllableExtensions
	{
		/// <summary>
		/// The enabled skills the unit could run now, passives left out.
		/// </summary>
		public static IEnumerable<ISkill> GetExecutableSkills(this INodeControllable nodeControllable, bool ignoreAggroMelee = false)
		{
			foreach (ISkill skill in GetActiveSkills(nodeControllable))
			{
				if (skill.GetInfo() != null && skill.GetInfo().CanExecute(ignoreAggroMelee) == ActionErrorConfig.ERROR.NONE)
				{
					yield return skill;
				}
			}
		}

		/// <summary>
		/// True when none of the unit's skills can be run now. With ignoreAggroMelee, a skill
		/// held back only by an enemy in melee still counts as one the unit can run.
		/// </summary>
		public static bool HasNoMoreAction(this INodeControllable nodeControllable, bool ignoreAggroMelee = false)
		{
			if (nodeControllable == null)
			{
				return true;
			}

			foreach (ISkill skill in GetExecutableSkills(nodeControllable, ignoreAggroMelee))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// The first enabled skill tagged as base attack, or null.
		/// </summary>
		public static ISkill GetFirstSkillBaseAttack(this INodeControllable nodeControllable)
		{
			foreach (ISkill skill in GetBaseAttacks(nodeControllable))
			{
				return skill;
			}

			return null;
		}

		/// <summary>
		/// The base attack of the unit that would deal the most to the target from where the unit
		/// stands, with what it would find and the damage it would deal. Null, with no info and no
		/// damage, when no base attack reaches the target.
		/// </summary>
		public static ISkill GetBestBaseAttackOn(this INodeControllable nodeControllable, INodeDestroyable target,
			out TargetDestroyableInfo targetDestroyableInfo, out int lower, out int higher)
		{
			targetDestroyableInfo = null;
			lower = 0;
			higher = 0;
			if (nodeControllable == null || target == null)
			{
				return null;
			}

			ISkill best = null;
			foreach (ISkill skill in GetBaseAttacks(nodeControllable))
			{
				SkillBehaviourTarget behaviourTarget = skill.Get<SkillBehaviourTarget>();
				if (behaviourTarget == null || behaviourTarget.GetDefaultInfo() == null)
				{
					continue;
				}

				TargetDestroyableSearch search = new TargetDestroyableSearch(nodeControllable, behaviourTarget.GetDefaultInfo());
				search.SetOnlyTarget(target);
				search.SetLookAt(target.GetCenterPosition());
				search.SearchTarget();
				if (search.GetTargets().Count == 0)
				{
					continue;
				}

				TargetDestroyableInfo info = search.GetTargets()[0];
				SkillBehaviourTargetInfoValue value = skill.GetFirstTargetValue();
				List<SkillBehaviourTargetInfoValue> values = info.GetValues();
				if (values != null && values.Count > 0 && values[0] != null)
				{
					value = values[0];
				}

				ValueRangeInt damages = target.GetPredictedDamages(skill.GetDamageType(), value);
				int min = damages != null ? damages.Min : 0;
				int max = damages != null ? damages.Max : 0;
				if (best == null || max > higher || (max == higher && min > lower))
				{
					best = skill;
					targetDestroyableInfo = info;
					lower = min;
					higher = max;
				}
			}

			return best;
		}

		private static IEnumerable<ISkill> GetBaseAttacks(INodeControllable nodeControllable)
		{
			foreach (ISkill skill in GetActiveSkills(nodeControllable))
			{
				SkillBehaviourTag tag = skill.GetBehaviourTag();
				if (tag != null && tag.Has(SkillBehaviourTag.TAG.BASE_ATTACK))
				{
					yield return skill;
				}
			}
		}

		/// <summary>
		/// The enabled skills that can be chosen in the turn: passive ones and those never shown
		/// are left out.
		/// </summary>
		private static IEnumerable<ISkill> GetActiveSkills(INodeControllable nodeControllable)
		{
			if (nodeControllable == null || nodeControllable.GetSkills() == null)
			{
				yield break;
			}

			foreach (ISkill skill in nodeControllable.GetSkills().GetEnabledSkills())
			{
				if (skill == null)
				{
					continue;
				}

				SkillBehaviourType type = skill.GetBehaviourType();
				if (type != null && (type.Is(SkillBehaviourType.TYPE.PASSIVE) || type.Is(SkillBehaviourType.TYPE.NOT_DISPLAYED)))
				{
					continue;
				}

				yield return skill;
			}
		}
	}
}

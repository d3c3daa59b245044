using System.Collections.Generic;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Skills;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// What the buffs of an attacker and of its skill do to the target's armour, for the hit preview.
	/// </summary>
	public static class INodeSkillableExtensions
	{
		/// <summary>
		/// True when the hit goes through armour: the attacker or the skill carries an ignore-armour
		/// buff, and the damage is of a kind that armour stops.
		/// </summary>
		public static bool IsIgnoringArmor(this INodeSkillable nodeSkillable, ISkill skill, DamageConstant.DAMAGE_TYPE damageType)
		{
			if (DamageConstant.GetArmor(damageType) == null)
			{
				return false;
			}
			foreach (Buff buff in GetAttackBuffs(nodeSkillable, skill))
			{
				if (buff is BuffIgnoreArmor)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The physical and the energetic armour that the hit breaks, summed over the armour-breaker
		/// buffs of the attacker and of the skill; false when it breaks none.
		/// </summary>
		public static bool GetBreakingArmor(this INodeSkillable nodeSkillable, ISkill skill, out int physicalBreak, out int energeticBreak)
		{
			physicalBreak = 0;
			energeticBreak = 0;
			foreach (Buff buff in GetAttackBuffs(nodeSkillable, skill))
			{
				if (buff is BuffArmorBreaker breaker)
				{
					physicalBreak += breaker.physicalDecrease;
					energeticBreak += breaker.energyDecrease;
				}
			}
			return physicalBreak > 0 || energeticBreak > 0;
		}

		private static IEnumerable<Buff> GetAttackBuffs(INodeSkillable nodeSkillable, ISkill skill)
		{
			if (nodeSkillable is INodeBuffable nodeBuffable && nodeBuffable.GetBuffs() != null)
			{
				foreach (Buff buff in nodeBuffable.GetBuffs().Gets())
				{
					yield return buff;
				}
			}
			SkillBehaviourOwnerBuffableBeforeAttack beforeAttack = skill != null ? skill.Get<SkillBehaviourOwnerBuffableBeforeAttack>() : null;
			if (beforeAttack != null)
			{
				foreach (Buff buff in beforeAttack.GetBuffs())
				{
					yield return buff;
				}
			}
		}
	}
}

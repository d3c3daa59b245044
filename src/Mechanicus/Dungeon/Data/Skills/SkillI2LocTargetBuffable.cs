/*
 * Defines the base for skill-driven localization parameters, plus a generic base that finds a buff
 * of type T on the skill's SkillBehaviourTargetBuffable. GetDynamicParam always names the result
 * after paramName. If the skill, the behaviour or the buff is missing, it returns early with Value
 * unset and the plural value untouched. Otherwise the subclass's SetData fills both.
 */
using ZenveVik.I2Localization;
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	[System.Serializable]
	public abstract class SkillI2LocDynamicValue
	{
		public enum PARAM_NAME
		{
			HEAL,
			DURABILITY,
			OVERLOAD,
			DAMAGE,
			MARK_DAMAGE,
			AMMO,
			PUSHBACK,
			TURN,
			RANGE,
			DMG,
			ARMOR_PHYS,
			ARMOR_ENER,
			COGNITION,
			DEFENSIVE_MATRIX_DODGE,
			COOLDOWN,
			AUGMENT,
			MOVE,
			XP,
			CRITICAL,
			CANTICLES,
		}

		/// <summary>
		/// Becomes the parameter name through ToString, so ARMOR_PHYS produces the name
		/// "ARMOR_PHYS" in the term.
		/// </summary>
		[SerializeField] protected PARAM_NAME paramName;
		
		public abstract I2LocParamValue GetDynamicParam(ISkill skill, ref string valueUsedForPlural);

		/// <summary>
		/// Returns this so the call can be chained right after construction.
		/// </summary>
		public SkillI2LocDynamicValue SetParamName(PARAM_NAME paramName)
		{
			this.paramName = paramName;
			
			return this;
		}
	}

	public abstract class SkillI2LocTargetBuffable<T> : SkillI2LocDynamicValue
		where T : Buff
	{
		/// <summary>
		/// Only called with a non-null buff, after every lookup in GetDynamicParam has succeeded.
		/// </summary>
		protected abstract void SetData([NotNull] T buff, ref I2LocParamValue data, ref string valueUsedForPlural);

		public override I2LocParamValue GetDynamicParam(ISkill skill, ref string valueUsedForPlural)
		{
			I2LocParamValue data = new I2LocParamValue() {Name = paramName.ToString()};
			if (skill == null)
				return data;
			SkillBehaviourTargetBuffable behaviourTargetBuff = skill.Get<SkillBehaviourTargetBuffable>();
			if (behaviourTargetBuff == null)
				return data;
			T buff = behaviourTargetBuff.GetBuff<T>();
			if (buff == null)
				return data;
			SetData(buff, ref data, ref valueUsedForPlural);
			return data;
		}
	}
}

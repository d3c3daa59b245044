/*
 * Same lookup as the owner-buffable description values, but the buff comes from the skill's
 * before-attack buffable behaviour. The skill's behaviour is found and asked for a buff of type T,
 * and SetData writes one of its fields into the parameter and the plural value. A missing skill,
 * behaviour or buff leaves only the parameter's name set. Both subclasses read a BuffArmorBreaker,
 * one its physical decrease and the other its energy decrease.
 */
using I2.Loc;
using ZenveVik.I2Localization;
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Skills;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	public abstract class SkillI2LocOwnerBuffableBeforeAttack<T> : SkillI2LocDynamicValue where T : Buff
	{
		public override I2LocParamValue GetDynamicParam(ISkill skill, ref string valueUsedForPlural)
		{
			I2LocParamValue data = new I2LocParamValue { Name = paramName.ToString() };

			if (skill == null)
				return data;

			var ownerAttribute = skill.Get<SkillBehaviourOwnerBuffableBeforeAttack>();

			if (ownerAttribute == null)
				return data;

			var buff = ownerAttribute.GetBuff<T>();

			if (buff == null)
				return data;

			SetData(buff, ref data, ref valueUsedForPlural);

			return data;
		}

		protected abstract void SetData([NotNull]T buff, ref I2LocParamValue data, ref string valueUsedForPlural);
	}

	public class SkillI2LocOwnerBuffableBeforeAttackBreakArmorPhys : SkillI2LocOwnerBuffableBeforeAttack<BuffArmorBreaker>
	{
		protected override void SetData(BuffArmorBreaker buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.physicalDecrease.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableBeforeAttackBreakArmorEner : SkillI2LocOwnerBuffableBeforeAttack<BuffArmorBreaker>
	{
		protected override void SetData(BuffArmorBreaker buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.energyDecrease.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

/*
 * Shows numbers from buffs held by a skill's initialize-time buffable behaviour in localized
 * descriptions. The base method finds that behaviour, asks for a buff of type T and passes it to
 * the subclass's SetData. A null skill, missing behaviour or missing buff leaves a parameter with
 * only its name. Subclasses either read a field of the buff directly or search the buff's modifier
 * list for an attribute of a given type and show its value, in some cases cut to an integer.
 */
using I2.Loc;
using ZenveVik.I2Localization;
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Skills;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;

namespace Mechanicus.Dungeon.Data.Skills
{
	public abstract class SkillI2LocOwnerBuffableInitialize<T> : SkillI2LocDynamicValue where T : Buff
	{
		public override I2LocParamValue GetDynamicParam(ISkill skill, ref string valueUsedForPlural)
		{
			I2LocParamValue data = new I2LocParamValue { Name = paramName.ToString() };

			if (skill == null)
				return data;

			// Only this behaviour type is consulted; buffs held by other buffable behaviours of
			// the skill are not seen here.
			var ownerAttribute = skill.Get<SkillBehaviourOwnerBuffableInitialize>();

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

	public class SkillI2LocOwnerBuffableInitializeCognitionFreedom : SkillI2LocOwnerBuffableInitialize<BuffWeaponCostFree>
	{
		protected override void SetData(BuffWeaponCostFree buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// Defaults to 0, shown as "0", when the buff carries no weapon cognition cost
			// modifier.
			float value = 0;

			// The loop does not stop at a match, so with several such modifiers the last one's
			// value is shown.
			foreach (Attribute attribute in buff.GetModifiers())
			{
				if (attribute is AttributeWeaponCognitionCost)
				{
					value = attribute.GetValue();
				}
			}

			// The float is formatted as is, so a fractional value keeps its decimals, unlike the
			// integer casts used by the other variants.
			data.Value = value.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableInitializeCritical : SkillI2LocOwnerBuffableInitialize<BuffCritical>
	{
		protected override void SetData(BuffCritical buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			IEnumerable<AttributeCritical> attributesCritical = buff.GetModifiers().FilterCast<AttributeCritical>();

			// Both this check and the next end with an empty value rather than a number.
			if (attributesCritical == null)
			{
				data.Value = string.Empty;
				valueUsedForPlural = data.Value;
				return;
			}

			AttributeCritical attributeCritical = attributesCritical.FirstOrDefault();

			if (attributeCritical == null)
			{
				data.Value = string.Empty;
				valueUsedForPlural = data.Value;
				return;
			}

			// Casting to int drops the fraction toward zero, so 12.7 shows as "12".
			data.Value = ((int)attributeCritical.GetValue()).ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableInitializeCognitionPerTurn : SkillI2LocOwnerBuffableInitialize<BuffCognitionPerTurn>
	{
		protected override void SetData(BuffCognitionPerTurn buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.pointPerTurn.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	/// <summary>
	/// Same BuffArmorBreaker fields as the before-attack variants, but taken from the
	/// initialize-time buffable behaviour.
	/// </summary>
	public class SkillI2LocOwnerBuffableInitializeArmorBreakerPhysical : SkillI2LocOwnerBuffableInitialize<BuffArmorBreaker>
	{
		protected override void SetData(BuffArmorBreaker buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.physicalDecrease.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableInitializeArmorBreakerEnergy : SkillI2LocOwnerBuffableInitialize<BuffArmorBreaker>
	{
		protected override void SetData(BuffArmorBreaker buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.energyDecrease.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableInitializeDominusCritical : SkillI2LocOwnerBuffableInitialize<BuffDominusBuff>
	{
		protected override void SetData(BuffDominusBuff buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// First requires the buff to hold at least one critical modifier and throws if there
			// is none, unlike the FirstOrDefault check used for BuffCritical.
			AttributeCritical attributeCritical = buff.GetModifiers().OfType<AttributeCritical>().First();
			data.Value = ((int)attributeCritical.GetValue()).ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableInitializeCorruptedTechnologyDamage : SkillI2LocOwnerBuffableInitialize<BuffCorruptedTechnologyAfterAttack>
	{
		protected override void SetData(BuffCorruptedTechnologyAfterAttack buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.damagePerAttack.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableInitializeDominusDamage : SkillI2LocOwnerBuffableInitialize<BuffDominusBuff>
	{
		protected override void SetData(BuffDominusBuff buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// Same pattern with the damage modifier: the first one found is shown, truncated to an
			// integer.
			AttributeDamage attributeDamage = buff.GetModifiers().OfType<AttributeDamage>().First();
			data.Value = ((int)attributeDamage.GetValue()).ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableInitializeDominusMovementRangeMax : SkillI2LocOwnerBuffableInitialize<BuffDominusBuff>
	{
		protected override void SetData(BuffDominusBuff buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// Takes the first maximum movement range modifier, which must exist, truncated to an
			// integer.
			AttributeMovementRangeMax attributeMovementRangeMax = buff.GetModifiers().OfType<AttributeMovementRangeMax>().First();
			data.Value = ((int)attributeMovementRangeMax.GetValue()).ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableInitializeAlphaPrimusCritical : SkillI2LocOwnerBuffableInitialize<BuffAlphaPrimus>
	{
		protected override void SetData(BuffAlphaPrimus buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// The alpha primus variants repeat the dominus lookups on a different buff type; each
			// requires the matching modifier to be present.
			AttributeCritical attributeCritical = buff.GetModifiers().OfType<AttributeCritical>().First();
			data.Value = ((int)attributeCritical.GetValue()).ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableInitializeAlphaPrimusDamage : SkillI2LocOwnerBuffableInitialize<BuffAlphaPrimus>
	{
		protected override void SetData(BuffAlphaPrimus buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			AttributeDamage attributeDamage = buff.GetModifiers().OfType<AttributeDamage>().First();
			data.Value = ((int)attributeDamage.GetValue()).ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableInitializeAlphaPrimusMovementRangeMax : SkillI2LocOwnerBuffableInitialize<BuffAlphaPrimus>
	{
		protected override void SetData(BuffAlphaPrimus buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			AttributeMovementRangeMax attributeMovementRangeMax = buff.GetModifiers().OfType<AttributeMovementRangeMax>().First();
			data.Value = ((int)attributeMovementRangeMax.GetValue()).ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableInitializeCogOccultarisCritical : SkillI2LocOwnerBuffableInitialize<BuffCogOccultarisStealth>
	{
		protected override void SetData(BuffCogOccultarisStealth buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// Reads a field of the buff directly, so no modifier search or integer cast is
			// involved.
			data.Value = buff.criticalBonus.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableInitializeCognitionPerKill : SkillI2LocOwnerBuffableInitialize<BuffCognitionPerKill>
	{
		protected override void SetData(BuffCognitionPerKill buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.cpPerKill.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

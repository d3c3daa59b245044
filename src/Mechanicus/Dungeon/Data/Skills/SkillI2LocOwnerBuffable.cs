/*
 * Turns a buff held by a skill's owner-buffable behaviour into a localization parameter value. The
 * base method finds the behaviour, asks it for a buff of type T and hands the buff to SetData,
 * which each subclass implements to pick one field. A null skill, missing behaviour or missing
 * buff leaves a parameter with only its name. The skill is kept in a field so SetData can look at
 * the owner's other skills, as the shield variant does.
 */
using BehaviorDesigner.Runtime.Tasks;
using I2.Loc;
using ZenveVik.I2Localization;
using JetBrains.Annotations;
using Mechanicus.Data.Canticles;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Skills;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	public abstract class SkillI2LocOwnerBuffable<T> : SkillI2LocDynamicValue where T : Buff
	{
		/// <summary>
		/// Set on each call with a non-null skill, before the behaviour lookup, so it holds the
		/// most recent such skill even when that call ended early.
		/// </summary>
		protected ISkill skill;

		public override I2LocParamValue GetDynamicParam(ISkill skill, ref string valueUsedForPlural)
		{
			I2LocParamValue data = new I2LocParamValue { Name = paramName.ToString() };

			if (skill == null)
				return data;

			this.skill = skill;
			var ownerAttribute = skill.Get<SkillBehaviourOwnerBuffable>();

			if (ownerAttribute == null)
				return data;

			var buff = ownerAttribute.GetBuff<T>();

			if (buff == null)
				return data;

			SetData(buff, ref data, ref valueUsedForPlural);

			return data;
		}

		/// <summary>
		/// Only called with a non-null buff; implementations set data.Value and mirror it into
		/// valueUsedForPlural.
		/// </summary>
		protected abstract void SetData([NotNull]T buff, ref I2LocParamValue data, ref string valueUsedForPlural);
	}

	public class SkillI2LocOwnerBuffableAggroArmorPhys : SkillI2LocOwnerBuffable<BuffAggro>
	{
		protected override void SetData(BuffAggro buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.armorPhysical.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	/// <summary>
	/// Reads the same buff type as the physical variant, but its energy armor field.
	/// </summary>
	public class SkillI2LocOwnerBuffableAggroArmorEnerg : SkillI2LocOwnerBuffable<BuffAggro>
	{
		protected override void SetData(BuffAggro buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.armorEnergic.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableEnergyDamage : SkillI2LocOwnerBuffable<BuffEnergyDamage>
	{
		protected override void SetData(BuffEnergyDamage buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.damageAdded.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffablePhysicalDamage : SkillI2LocOwnerBuffable<BuffPhysicalDamage>
	{
		protected override void SetData(BuffPhysicalDamage buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.damageAdded.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableShield : SkillI2LocOwnerBuffable<BuffShield>
	{
		protected override void SetData(BuffShield buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			// Starts from the buff's own shield amount and adds the strength of the enhanced
			// refractor shield buff when the skill's owner also has a skill tagged
			// ENHANCE_REFRACTOR_SHIELD carrying it; for example 4 plus 2 shows as 6.
			int shieldAmount = buff.shieldAmount;

			// Each link in the chain is checked because the skill may have no owner or skill list;
			// without them the base amount is shown unchanged.
			if (skill != null && skill.GetSkillable() != null && skill.GetSkillable().GetSkills() != null)
			{
				ISkill enhanceRefractorShield = skill.GetSkillable().GetSkills().Get(SkillBehaviourTag.TAG.ENHANCE_REFRACTOR_SHIELD);

				if (enhanceRefractorShield != null)
				{
					SkillBehaviourOwnerBuffable enhanceRefractorShieldBuff = enhanceRefractorShield.Get<SkillBehaviourOwnerBuffable>();

					if (enhanceRefractorShieldBuff != null && enhanceRefractorShieldBuff.GetBuff<BuffEnhancedRefractorShield>() != null)
					{
						shieldAmount += enhanceRefractorShieldBuff.GetBuff<BuffEnhancedRefractorShield>().strength;
					}
				}
			}

			data.Value = shieldAmount.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableArmorPhysical : SkillI2LocOwnerBuffable<BuffUpdateArmorPhysicalMax>
	{
		protected override void SetData(BuffUpdateArmorPhysicalMax buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.armorMelee.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableArmorEnergical : SkillI2LocOwnerBuffable<BuffUpdateArmorEnergicalMax>
	{
		protected override void SetData(BuffUpdateArmorEnergicalMax buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.armorEnergical.ToString();
			valueUsedForPlural = data.Value;
		}
	}

	public class SkillI2LocOwnerBuffableDamageMinimumTurn : SkillI2LocOwnerBuffable<BuffDamageMinimum>
	{
		protected override void SetData(BuffDamageMinimum buff, ref I2LocParamValue data, ref string valueUsedForPlural)
		{
			data.Value = buff.nbTurn.ToString();
			valueUsedForPlural = data.Value;
		}
	}
}

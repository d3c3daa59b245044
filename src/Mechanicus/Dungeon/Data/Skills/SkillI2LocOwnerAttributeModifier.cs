/*
 * Reads the value of an attribute type from the skill's own owner-attribute-modifier behaviour,
 * found through the skill's behaviour lookup, and writes it as text into a localization parameter,
 * also handing it back for plural selection. Any missing step leaves a parameter with only its
 * name. Subclasses fix the attribute to range, maximum movement range or weapon cognition cost.
 */
using I2.Loc;
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Skills;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using System;
using UnityEngine;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;

namespace Mechanicus.Dungeon.Data.Skills
{
	public abstract class SkillI2LocOwnerAttributeModifier<T> : SkillI2LocDynamicValue where T : Attribute
	{
		public override I2LocParamValue GetDynamicParam(ISkill skill, ref string valueUsedForPlural)
		{
			I2LocParamValue data = new I2LocParamValue { Name = paramName.ToString() };

			if (skill == null)
				return data;
			
			var ownerAttribute = skill.Get<SkillBehaviourOwnerAttributeModifier>();

			if (ownerAttribute == null)
				return data;

			// A null from Has passes through the cast as null, which the next check catches.
			T modifier = (T)ownerAttribute.GetAttributes().Has<T>();

			if (modifier == null)
				return data;

			data.Value = modifier.GetValue().ToString();
			valueUsedForPlural = data.Value;
			return data;
		}
	}

	public class SkillI2LocOwnerAttributeModifierRange : SkillI2LocOwnerAttributeModifier<AttributeRange>
	{
		
	}

	public class SkillI2LocOwnerAttributeModifierMovementRangeMax : SkillI2LocOwnerAttributeModifier<AttributeMovementRangeMax>
	{

	}

	public class SkillI2LocOwnerAttributeModifierWeaponCognitionCost : SkillI2LocOwnerAttributeModifier<AttributeWeaponCognitionCost>
	{

	}
}

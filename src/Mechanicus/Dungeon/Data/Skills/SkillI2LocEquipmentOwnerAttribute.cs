/*
 * Reads an attribute value not from the skill itself but from the attribute-modifier behaviour of
 * the equipment the skill comes from, and writes it as text into a localization parameter and the
 * plural value. Each missing link (skill, equipment, behaviour, attribute) ends the lookup early
 * with a parameter that has only its name. The one subclass fixes the attribute type to range.
 */
using I2.Loc;
using ZenveVik.I2Localization;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Sirenix.OdinInspector;
using Sirenix.Utilities;
using System;
using UnityEngine;
using Attribute = Mechanicus.Dungeon.Data.Attributes.Attribute;

namespace Mechanicus.Dungeon.Data.Skills
{
	public abstract class SkillI2LocEquipmentOwnerAttribute<T> : SkillI2LocDynamicValue where T : Attribute
	{
		public override I2LocParamValue GetDynamicParam(ISkill skill, ref string valueUsedForPlural)
		{
			I2LocParamValue data = new I2LocParamValue { Name = paramName.ToString() };

			if (skill == null)
				return data;

			if (skill.GetEquipment() == null)
				return data;

			var ownerAttribute = skill.GetEquipment().Get<EquipmentBehaviourOwnerAttributeModifier>();

			if (ownerAttribute == null)
				return data;

			T modifier = (T)ownerAttribute.GetAttributes().Has<T>();

			if (modifier == null)
				return data;

			data.Value = modifier.GetValue().ToString();
			valueUsedForPlural = data.Value;
			return data;
		}
	}

	public class SkillI2LocEquipmentOwnerAttributeRange : SkillI2LocEquipmentOwnerAttribute<AttributeRange>
	{}
}

/*
 * Fills a localization parameter with the value of a chosen attribute type found on a skill, so
 * descriptions can show its number. The parameter always carries its name; its value stays unset
 * when the skill is null or lacks that attribute. The three subclasses only fix the attribute
 * type.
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
	public abstract class SkillI2LocAttribute<T> : SkillI2LocDynamicValue where T : Attribute
	{
		public override I2LocParamValue GetDynamicParam(ISkill skill, ref string valueUsedForPlural)
		{
			I2LocParamValue data = new I2LocParamValue { Name = paramName.ToString() };

			if (skill == null)
				return data;

			T modifier = (T)skill.GetAttributes().Has<T>();

			if (modifier == null)
				return data;

			data.Value = modifier.GetValue().ToString();
			valueUsedForPlural = data.Value;
			return data;
		}
	}

	public class SkillI2LocAttributePushback : SkillI2LocAttribute<AttributePushBack>
	{
		
	}

	public class SkillI2LocAttributeConsumableUseItem : SkillI2LocAttribute<AttributeConsumableUseItem>
	{
		
	}

	public class SkillI2LocAttributeMachineSpiritIncrease : SkillI2LocAttribute<AttributeMachineSpiritIncrease>
	{
		
	}
}

using System;
using Mechanicus.Data.Constants;
using UnityEngine;
using ZenveVik.I2Localization;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// One line of a skill's tooltip: a name and a description text, with an optional colour, a
	/// buff or debuff marker and a damage kind icon.
	/// </summary>
	[Serializable]
	public class SkillStat
	{
		public enum STATE
		{
			NEUTRAL,
			BUFF,
			DEBUFF
		}

		[SerializeField]
		protected ILocalizable name;

		[SerializeField]
		protected ILocalizable description;

		[SerializeField]
		protected bool useCustomColor;

		[SerializeField]
		protected Color customColor = Color.white;

		[SerializeField]
		protected STATE state = STATE.NEUTRAL;

		[SerializeField]
		protected DamageConstant.DAMAGE_TYPE damageType = DamageConstant.DAMAGE_TYPE.NONE;

		/// <summary>
		/// Links the texts to the skill, so their dynamic parameters read its values.
		/// </summary>
		public virtual void Initialize(ISkill skill)
		{
			if (name != null)
			{
				name.Initialize(skill);
			}
			if (description != null)
			{
				description.Initialize(skill);
			}
		}

		public virtual ILocalizable GetName()
		{
			return name;
		}

		public virtual ILocalizable GetDescription()
		{
			return description;
		}

		/// <summary>
		/// Null keeps the colours of the line prefab.
		/// </summary>
		public virtual Color? GetColor()
		{
			if (useCustomColor)
			{
				return customColor;
			}
			return null;
		}

		public virtual STATE GetState()
		{
			return state;
		}

		public virtual DamageConstant.DAMAGE_TYPE GetDamageType()
		{
			return damageType;
		}

		/// <summary>
		/// False for stats shown by a dedicated widget of the tooltip instead of a stat line.
		/// </summary>
		public virtual bool AddPrefabStat()
		{
			return true;
		}
	}
}

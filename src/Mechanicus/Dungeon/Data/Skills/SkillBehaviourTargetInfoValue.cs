using System;
using Mechanicus.Data.Constants;
using UnityEngine;
using ZenveVik.Utils;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// One amount a skill applies to each target it finds: damage, repair or points, given as a
	/// range rolled at use.
	/// </summary>
	[Serializable]
	public class SkillBehaviourTargetInfoValue
	{
		[SerializeField]
		private ValueRangeInt value = new ValueRangeInt(0, 0);

		/// <summary>
		/// HEALTH for a repair, a physical or energetic kind for damage, NONE for an amount that is
		/// not taken from life (e.g. tactical points).
		/// </summary>
		[SerializeField]
		private DamageConstant.DAMAGE_TYPE damageType;

		public ValueRangeInt GetValue()
		{
			return value;
		}

		public DamageConstant.DAMAGE_TYPE GetDamageType()
		{
			return damageType;
		}
	}
}

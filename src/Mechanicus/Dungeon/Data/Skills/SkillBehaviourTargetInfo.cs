using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using UnityEngine;
using ZenveVik.Utils;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// One way a skill looks for targets: its area, the amounts it applies, the obstacles that
	/// block its view and the sides it may pick. Once bound to a skill, the area's reach grows by
	/// the range bonus of the skill and of its owner.
	/// </summary>
	[Serializable]
	public class SkillBehaviourTargetInfo : ITargetResearcher
	{
		[SerializeField]
		private AreaRange areaRange = new AreaRangeCircle();

		[SerializeField]
		private List<SkillBehaviourTargetInfoValue> values = new List<SkillBehaviourTargetInfoValue>();

		/// <summary>
		/// Obstacles of this level or higher block the view; see ITargetResearcher.GetFovLevel.
		/// </summary>
		[SerializeField]
		private int fovLevel;

		/// <summary>
		/// Relations to the searcher that can be picked; hostile units only by default.
		/// </summary>
		[SerializeField]
		private List<Faction.RELATION_TYPE> relations = new List<Faction.RELATION_TYPE> { Faction.RELATION_TYPE.HOSTILE };

		/// <summary>
		/// Whether AttributeRange bonuses extend the maximum reach (off for melee reach).
		/// </summary>
		[SerializeField]
		private bool useRangeBonus = true;

		[NonSerialized]
		private ISkill skill;

		public SkillBehaviourTargetInfo()
		{
		}

		/// <summary>
		/// Binds the info to its skill; from then on the area reads the range through GetRange.
		/// </summary>
		public void Initialize(ISkill skill)
		{
			this.skill = skill;
			if (areaRange == null)
			{
				areaRange = new AreaRangeCircle();
			}
			areaRange.Initialize(GetRange);
		}

		public AreaRange GetAreaRange()
		{
			return areaRange;
		}

		/// <summary>
		/// The stored range with the AttributeRange of the skill and, for a skill on the map, of
		/// its owner added to the maximum: a reach of 6 with bonuses of 1 and 2 gives 9. The
		/// maximum never goes below the minimum.
		/// </summary>
		private ValueRangeFloat GetRange(ValueRangeFloat range)
		{
			if (!useRangeBonus || skill == null)
			{
				return range;
			}

			float bonus = 0f;
			if (skill.GetAttributes() != null)
			{
				bonus += skill.GetAttributes().GetValue<AttributeRange>();
			}

			INodeSkillable owner = skill.GetNodeSkillable();
			if (owner != null && owner.GetAttributes() != null)
			{
				bonus += owner.GetAttributes().GetValue<AttributeRange>();
			}

			return new ValueRangeFloat(range.Min, Mathf.Max(range.Min, range.Max + bonus));
		}

		List<SkillBehaviourTargetInfoValue> ITargetResearcher.GetValues()
		{
			if (values == null)
			{
				values = new List<SkillBehaviourTargetInfoValue>();
			}
			return values;
		}

		int ITargetResearcher.GetFovLevel()
		{
			return fovLevel;
		}

		bool ITargetResearcher.IsRelationValid(Faction.RELATION_TYPE relation)
		{
			return relations != null && relations.Contains(relation);
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Kinds a skill belongs to: how it is used (an action, a passive, an attack), where it is
	/// shown, and the discipline or unit family it comes from. A skill may carry several.
	/// </summary>
	public class SkillBehaviourType : SkillBehaviour
	{
		public enum TYPE
		{
			NONE,
			/// <summary>
			/// Using the skill spends the unit's action.
			/// </summary>
			ACTION,
			PASSIVE,
			ATTACK_MELEE,
			ATTACK_RANGE,
			SUPPORT,
			NOT_DISPLAYED,
			NOT_DISPLAYED_IN_DUNGEON,
			EXPLORATOR,
			SECUTOR,
			RUNEPRIEST,
			LEXMECHANIC,
			ENGINSEER,
			DOMINUS,
			XENARITE,
			TROOP
		}

		[SerializeField]
		private List<TYPE> types = new List<TYPE>();

		/// <summary>
		/// Lets a ranged attack be used while an enemy holds its owner in melee.
		/// </summary>
		[SerializeField]
		private bool ignoreAggroMeleeRule;

		public SkillBehaviourType()
		{
		}

		public bool Is(TYPE type)
		{
			return types != null && types.Contains(type);
		}

		public bool IgnoreAggroMeleeRule()
		{
			return ignoreAggroMeleeRule;
		}

		/// <summary>
		/// Types are plain data, so nothing depends on the skill.
		/// </summary>
		protected override void Initialize()
		{
			if (types == null)
			{
				types = new List<TYPE>();
			}
		}
	}
}

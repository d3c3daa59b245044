using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Tags that let the game and the AI find a skill by its role instead of by asset.
	/// </summary>
	public class SkillBehaviourTag : SkillBehaviour
	{
		public enum TAG
		{
			NONE,
			MOVE,
			BASE_ATTACK,
			KASTELAN_PROTOCOL,
			ENHANCE_REFRACTOR_SHIELD
		}

		[SerializeField]
		private List<TAG> tags = new List<TAG>();

		public SkillBehaviourTag()
		{
		}

		public bool Has(TAG tag)
		{
			return tags != null && tags.Contains(tag);
		}

		/// <summary>
		/// Tags are plain data, so nothing depends on the skill.
		/// </summary>
		protected override void Initialize()
		{
			if (tags == null)
			{
				tags = new List<TAG>();
			}
		}
	}
}

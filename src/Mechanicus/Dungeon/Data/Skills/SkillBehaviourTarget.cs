using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// The target infos of a skill: info 0 is the default search, later ones serve follow-up
	/// searches such as chained hits.
	/// </summary>
	public class SkillBehaviourTarget : SkillBehaviour
	{
		[SerializeField]
		private List<SkillBehaviourTargetInfo> infos = new List<SkillBehaviourTargetInfo>();

		[CanBeNull]
		public SkillBehaviourTargetInfo GetDefaultInfo()
		{
			return GetInfo(0);
		}

		/// <summary>
		/// Null for an index outside the list.
		/// </summary>
		[CanBeNull]
		public SkillBehaviourTargetInfo GetInfo(int index)
		{
			if (infos == null || index < 0 || index >= infos.Count)
			{
				return null;
			}

			return infos[index];
		}

		/// <summary>
		/// Binds every info to the skill, so their reach follows the skill's range bonuses.
		/// </summary>
		protected override void Initialize()
		{
			if (infos == null)
			{
				infos = new List<SkillBehaviourTargetInfo>();
				return;
			}

			foreach (SkillBehaviourTargetInfo info in infos)
			{
				if (info != null)
				{
					info.Initialize(skill);
				}
			}
		}
	}
}

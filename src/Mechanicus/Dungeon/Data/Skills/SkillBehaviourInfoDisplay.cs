using System.Collections.Generic;
using UnityEngine;
using ZenveVik.I2Localization;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// What the skill's tooltip shows: its own description lines (or the skill description), its
	/// stat lines, and whether the use panel is shown while the skill is prepared.
	/// </summary>
	public class SkillBehaviourInfoDisplay : SkillBehaviour
	{
		/// <summary>
		/// The tooltip stays on the skill while it is prepared, with its use panel.
		/// </summary>
		public bool displayUse;

		/// <summary>
		/// In the hub the skill description is shown instead of these lines.
		/// </summary>
		public bool notUseInMeta;

		/// <summary>
		/// The skill description is always shown instead of these lines.
		/// </summary>
		public bool useSkillDescription;

		public List<SkillStat> stats = new List<SkillStat>();

		/// <summary>
		/// Tooltip prefab used in place of the default one, or null.
		/// </summary>
		public GameObject customSkillInfo;

		[SerializeField]
		private List<ILocalizable> descriptions = new List<ILocalizable>();

		/// <summary>
		/// The tooltip lines in order, each bound to the skill (when there is one) before it is
		/// given, see SkillBehaviourDescription.Link.
		/// </summary>
		public IEnumerable<ILocalizable> GetDescription()
		{
			if (descriptions == null)
			{
				yield break;
			}

			foreach (ILocalizable description in descriptions)
			{
				if (description == null)
				{
					continue;
				}

				if (skill != null)
				{
					SkillBehaviourDescription.Link(description, skill);
				}

				yield return description;
			}
		}

		/// <summary>
		/// Binds the lines and the stats to the skill, so their values follow it.
		/// </summary>
		protected override void Initialize()
		{
			if (descriptions == null)
			{
				descriptions = new List<ILocalizable>();
			}

			if (stats == null)
			{
				stats = new List<SkillStat>();
			}

			foreach (ILocalizable description in descriptions)
			{
				if (description != null)
				{
					SkillBehaviourDescription.Link(description, skill);
				}
			}

			foreach (SkillStat stat in stats)
			{
				if (stat != null)
				{
					stat.Initialize(skill);
				}
			}
		}
	}
}

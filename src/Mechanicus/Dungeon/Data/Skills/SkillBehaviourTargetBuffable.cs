using System.Collections.Generic;
using JetBrains.Annotations;
using Mechanicus.Dungeon.Data.Buffs;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Buffs the skill gives every target it finds.
	/// </summary>
	public class SkillBehaviourTargetBuffable : SkillBehaviour
	{
		/// <summary>
		/// Buff templates; the unit receives clones of them.
		/// </summary>
		public List<Buff> buffs = new List<Buff>();

		public IEnumerable<Buff> GetBuffs()
		{
			if (buffs == null)
			{
				yield break;
			}

			foreach (Buff buff in buffs)
			{
				if (buff != null)
				{
					yield return buff;
				}
			}
		}

		/// <summary>
		/// The first buff that is T or derives from it, or null.
		/// </summary>
		[CanBeNull]
		public T GetBuff<T>() where T : Buff
		{
			foreach (Buff buff in GetBuffs())
			{
				T typed = buff as T;
				if (typed != null)
				{
					return typed;
				}
			}

			return null;
		}

		protected override void Initialize()
		{
			if (buffs == null)
			{
				buffs = new List<Buff>();
			}
		}
	}
}

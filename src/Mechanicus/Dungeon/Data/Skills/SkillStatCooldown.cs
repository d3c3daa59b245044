using System;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Tooltip stat of the skill's cooldown; the tooltip shows it in its own cooldown widget rather
	/// than as a stat line.
	/// </summary>
	[Serializable]
	public class SkillStatCooldown : SkillStat
	{
		/// <summary>
		/// Turns of rest after a use, 0 for a skill without cooldown.
		/// </summary>
		public int GetCooldown()
		{
			SkillBehaviourCooldown cooldown = skill != null ? skill.Get<SkillBehaviourCooldown>() : null;
			return cooldown != null ? cooldown.GetCooldown() : 0;
		}

		/// <summary>
		/// Turns the skill still has to rest, 0 when it is ready.
		/// </summary>
		public int GetRemainingCooldown()
		{
			return skill != null ? skill.GetCooldown() : 0;
		}

		public override bool AddPrefabStat()
		{
			return false;
		}
	}
}

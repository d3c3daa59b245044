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
		public override bool AddPrefabStat()
		{
			return false;
		}
	}
}

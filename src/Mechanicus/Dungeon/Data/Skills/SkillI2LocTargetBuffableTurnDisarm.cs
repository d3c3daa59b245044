using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Uses the shared nbTurn display for the disarm buff.
	/// </summary>
	public class SkillI2LocTargetBuffableTurnDisarm : SkillI2LocTargetBuffableTurn<BuffDisarm>
	{
	}
}

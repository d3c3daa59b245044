using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Uses the shared nbTurn display for the burn buff.
	/// </summary>
	public class SkillI2LocTargetBuffableTurnBurn : SkillI2LocTargetBuffableTurn<BuffBurn>
	{
	}
}

using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Uses the shared nbTurn display for the phosphor mark buff.
	/// </summary>
	public class SkillI2LocTargetBuffableTurnPhosphorMark : SkillI2LocTargetBuffableTurn<BuffPhosphorMark>
	{
	}
}

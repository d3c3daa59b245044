using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Uses the shared nbTurn display for the acid buff.
	/// </summary>
	public class SkillI2LocTargetBuffableTurnAcid : SkillI2LocTargetBuffableTurn<BuffAcid>
	{
	}
}

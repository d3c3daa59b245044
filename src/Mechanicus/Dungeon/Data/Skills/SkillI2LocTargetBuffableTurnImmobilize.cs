using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Data.Skills
{
	/// <summary>
	/// Uses the shared nbTurn display for the immobilize buff.
	/// </summary>
	public class SkillI2LocTargetBuffableTurnImmobilize : SkillI2LocTargetBuffableTurn<BuffImmobilize>
	{
	}
}

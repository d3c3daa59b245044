namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A platform of a battle room (flying or emerging) that can act on its own: when the
	/// Mechanicus enter the room, or at given full turns of the battle.
	/// </summary>
	public interface IPlatform : INode
	{
	}
}

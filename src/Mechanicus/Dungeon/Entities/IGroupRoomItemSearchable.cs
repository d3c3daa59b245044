namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A component of the battle scene that registers a group of room items for the searches of
	/// the battle; it takes them out again when the battle is left.
	/// </summary>
	public interface IGroupRoomItemSearchable
	{
		void Deactivate();
	}
}

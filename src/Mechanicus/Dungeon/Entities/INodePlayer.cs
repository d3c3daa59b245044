namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A node that belongs to a player side. The player node itself answers with itself.
	/// </summary>
	public interface INodePlayer : INode
	{
		NodePlayer GetNodePlayer();

		Player GetPlayer();
	}
}

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// An area of a battle room where the Mechanicus deploy their units. The area is the grid
	/// cells whose positions it lists; its grid nodes are looked up again on the battle grid by
	/// RefreshGridNode, and GetGridNodes gives them.
	/// </summary>
	public interface IAreaSpawn : INode
	{
		void RefreshGridNode();
	}
}

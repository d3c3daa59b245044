namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A node the Mechanicus noosphere can reveal. Once it has stood in the main noosphere its
	/// health stays known, even after it leaves it.
	/// </summary>
	public interface INodeNoospherable : INode
	{
		bool HasBeenInMainNoosphere { get; set; }
	}
}

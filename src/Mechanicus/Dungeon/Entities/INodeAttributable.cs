using Mechanicus.Dungeon.Data.Attributes;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A node whose attribute modifiers can be read and changed.
	/// </summary>
	public interface INodeAttributable : INode, IAttributable
	{
	}
}

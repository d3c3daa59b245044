using Pathfinding;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A node that walks grid paths; its seeker applies the path modifiers and its traversal
	/// provider tells which nodes it may cross.
	/// </summary>
	public interface INodeMovable : INode
	{
		Seeker GetSeeker();

		ITraversalProvider GetTraversalProvider();
	}
}

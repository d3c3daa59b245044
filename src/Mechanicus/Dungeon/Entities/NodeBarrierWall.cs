using Mechanicus.Dungeon.Config;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A wall barrier of a room: like a barrier, it blocks its cells for deployment and movement
	/// while it stands; the searches list it apart from the barriers.
	/// </summary>
	public sealed class NodeBarrierWall : NodeBarrier
	{
		public override void RefreshSearch()
		{
			Search.NodeBarrierWalls.Add(this);
		}

		protected override void RemoveFromSearch()
		{
			Search.NodeBarrierWalls.Remove(this);
		}
	}
}

using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A node woken when the dungeon alarm reaches its awake level. The returned tasks are built
	/// without a node; the caller binds it with SetINodeAwakable. Either may be null.
	/// </summary>
	public interface INodeAwakable : INode
	{
		AWAKE_LEVEL GetAwakeLevel();

		ITaskINodeAwakable GetTaskActivate();

		ITaskINodeAwakable GetTaskDeactivate();
	}
}

using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Entities
{
	/// <summary>
	/// A node whose state goes into the battle save. Each task may be null when the node has
	/// nothing of its own to do at that point: the load task runs once the saved data is back, the
	/// post-scan one after the grids are scanned, the save task before the data is written and the
	/// inject task when saved data replaces the live one.
	/// </summary>
	public interface INodeSaveable : INode, ISaveable
	{
		/// <summary>
		/// The entity the node is spawned from; null for a node placed in the room itself.
		/// </summary>
		IEntity GetEntity();

		ITaskLoadData GetLoadTask();

		ITaskLoadData GetLoadTaskPostAScan();

		ITaskSaveData GetSaveTask();

		ITaskInjectData GetInjectTask();
	}
}

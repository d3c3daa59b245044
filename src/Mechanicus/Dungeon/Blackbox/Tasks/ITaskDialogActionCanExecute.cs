using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Decides whether a dungeon event dialog action can be chosen; the event node is set before
    /// CanExecute is asked.
    /// </summary>
    public interface ITaskDialogActionCanExecute : ITask
    {
        void SetINodeDungeonEvent(INodeDungeonEvent nodeDungeonEvent);

        bool CanExecute();
    }
}

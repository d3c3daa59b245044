using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Task run when a dungeon event dialog action is chosen, or when its fight is won for a
    /// victory action.
    /// </summary>
    public interface ITaskDialogActionTrigger : ITask
    {
        void SetINodeDungeonEvent(INodeDungeonEvent nodeDungeonEvent);

        void SetIsVictoryAction(bool isVictoryAction);
    }
}

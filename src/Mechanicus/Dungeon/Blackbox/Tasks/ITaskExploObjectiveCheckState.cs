using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Objective task that reports the current state of its objective.
    /// </summary>
    public interface ITaskExploObjectiveCheckState : ITask
    {
        Objective.STATE GetState();
    }
}

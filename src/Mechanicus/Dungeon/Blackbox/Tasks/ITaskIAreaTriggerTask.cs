using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Task run by an area trigger; the trigger binds itself before the task runs.
    /// </summary>
    public interface ITaskIAreaTriggerTask : ITask
    {
        void SetIAreaTrigger(IAreaTrigger areaTrigger);
    }
}

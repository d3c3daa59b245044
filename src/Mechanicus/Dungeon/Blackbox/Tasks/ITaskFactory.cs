using System.Collections;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// A placeholder task that builds the real task when it is run; Execute runs the built task
    /// with the factory's own params.
    /// </summary>
    public interface ITaskFactory
    {
        Task GetTask();

        IEnumerator Execute(ITask task);
    }
}

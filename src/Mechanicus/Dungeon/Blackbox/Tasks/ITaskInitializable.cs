using System.Collections;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// A task with setup work that runs before its Execute.
    /// </summary>
    public interface ITaskInitializable : ITask
    {
        IEnumerator Initialize();
    }
}

using System.Collections;
using System.Collections.Generic;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// A unit of game logic run by the blackbox. Custom params (step layer, sub layer) are handed
    /// down to the tasks and actions it runs.
    /// </summary>
    public interface ITask
    {
        IEnumerator Execute();

        void Reset();

        ITask AddParam(BlackboxConfig.PARAMS name, object param);

        /// <summary>
        /// Records who started the task, for debugging.
        /// </summary>
        void CreateBy(object creator);

        Dictionary<BlackboxConfig.PARAMS, object> GetCustoParams();
    }
}

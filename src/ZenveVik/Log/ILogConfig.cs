using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.Log
{
    /// <summary>
    /// Separate from ZenveVik.GameSystems.Logs.ILogConfig despite the same members; one does not
    /// satisfy the other.
    /// </summary>
    public interface ILogConfig
    {
        ILogger GetLogger();
        HashSet<string> GetAvailableTags();
        bool ActiveLog();
    }
}

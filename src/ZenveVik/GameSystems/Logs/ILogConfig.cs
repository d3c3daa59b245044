using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.GameSystems.Logs
{
    public interface ILogConfig
    {
        /// <summary>
        /// An identical interface exists in ZenveVik.Log; the two are separate types.
        /// </summary>
        ILogger GetLogger();
        HashSet<string> GetAvailableTags();
        bool ActiveLog();
    }
}

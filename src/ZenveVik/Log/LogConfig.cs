using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.Log
{
    /// <summary>
    /// Base of the game's log settings: the game names the tags it logs and whether logging is on.
    /// </summary>
    public abstract class LogConfig : ILogConfig
    {
        private readonly HashSet<string> tags = new HashSet<string>();

        protected LogConfig()
        {
            SetupTags();
        }

        protected abstract void SetupTags();

        protected abstract bool ActiveLogs();

        protected void AddTag(string tag)
        {
            tags.Add(tag);
        }

        // <summary>
        // ILogConfig API
        // </summary>
        public ILogger GetLogger()
        {
            return Debug.unityLogger;
        }

        public HashSet<string> GetAvailableTags()
        {
            return tags;
        }

        public bool ActiveLog()
        {
            return ActiveLogs();
        }
    }
}

using UnityEngine;

namespace ZenveVik.Log
{
    public static class Log
    {
        /// <summary>
        /// The logger of the config writes only while the config says logs are active.
        /// </summary>
        public static void Initialize(ILogConfig config)
        {
            ILogger logger = config.GetLogger();
            if (logger != null)
            {
                logger.logEnabled = config.ActiveLog();
            }
        }
    }
}

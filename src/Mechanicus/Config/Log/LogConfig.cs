/*
 * Adds only the SAVE tag and returns false from ActiveLogs, overriding the ZenveVik base log
 * configuration.
 */
namespace Mechanicus.Config.Log
{
    public class LogConfig : ZenveVik.Log.LogConfig
    {
        // <summary>
        // ZenveVik API
        // </summary>
        protected override void SetupTags()
        {
            AddTag(LogTag.SAVE);
        }

        protected override bool ActiveLogs()
        {
            return false;
        }
    }
}

/*
 * Resource paths and log tag for game events; only the base folder ends with a slash.
 */
namespace ZenveVik.GameSystems.Events
{
    public static class GameEventConstants
    {
        public const string RESOURCE_GAMESYSTEM_EVENT_FOLDER = "Resources/GameSystems/Events/";
        public const string RESOURCE_GAMESYSTEM_EVENT_LIST_FOLDER = "Resources/GameSystems/Events/List";
        public const string LOG_TAG = "EVENT";
    }
}

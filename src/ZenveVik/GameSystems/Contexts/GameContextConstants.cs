/*
 * Resource paths and log tag for game contexts; only the base folder path ends with a slash, so
 * callers appending names must account for that.
 */
namespace ZenveVik.GameSystems.Contexts
{
    public static class GameContextConstants
    {
        public const string RESOURCE_GAMESYSTEM_CONTEXT_FOLDER = "Resources/GameSystems/Contexts/";
        public const string RESOURCE_GAMESYSTEM_CONTEXT_LIST_FOLDER = "Resources/GameSystems/Contexts/List";
        public const string LOG_TAG = "CONTEXT";
    }
}

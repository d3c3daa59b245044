/*
 * Resource paths and log tag for game libraries; only the base folder ends with a slash.
 */
namespace ZenveVik.GameSystems.Libraries
{
	public static class GameLibraryConstants
	{
		public const string RESOURCE_GAMESYSTEM_LIBRARY_FOLDER = "Resources/GameSystems/Libraries/";
		public const string RESOURCE_GAMESYSTEM_LIBRARY_LIST_FOLDER = "Resources/GameSystems/Libraries/List";
		public const string LOG_TAG = "LIBRARY";
	}
}

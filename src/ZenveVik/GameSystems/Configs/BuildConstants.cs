/*
 * Build-variant identifier strings. Being const, their values are copied into every assembly that
 * reads them, so changing one needs those assemblies rebuilt.
 */
namespace ZenveVik.GameSystems.Configs
{
    public static class BuildConstants
    {
        public const string DEBUG = "DEBUG_BUILD";
        public const string EDITOR = "EDITOR_BUILD";

        public const string STEAM = "STEAM_BUILD";
        public const string GOG = "GOG_BUILD";
        public const string ORIGIN = "ORIGIN_BUILD";
        public const string XBOXONE = "XBOXONE_BUILD";
        public const string PS4 = "PS4_BUILD";
        public const string SWITCH = "SWITCH_BUILD";
    }
}

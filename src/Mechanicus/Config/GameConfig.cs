/*
 * Holds the global build and gameplay settings, and fetches the new-game starting rosters and the
 * mission setup from asset libraries through AssetLibrary.Get. The const flags are fixed when the
 * code compiles, while the public static fields below them can be reassigned at runtime. Each Get
 * method does a fresh library lookup and returns that library's field as it is, so the data itself
 * lives in the library assets and not in this class. ReportDefaultInfo gathers version,
 * save-object and hardware details into one text block.
 */
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using Mechanicus.Data.Canticles;
using Mechanicus.Data.Customizations;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Config
{
    public static class GameConfig
    {
        public const string APPLICATION_NAME = "Warhammer 40k - Mechanicus";
        public const string VERSION = "1.3.2";
        public const string DEBUG_COMPILATION_CONSTANT = "DEBUG_BUILD";
        public const string SAVE_FOLDER = "Saves";
        public const bool DISABLE_LOG = true;
        public const bool ACTIVE_TEST_LANGUAGE = false;
        public const string OVERRIDED_FIRST_LOADED_SCENE = "Exploration";
        public const bool ACTIVE_CONSOLE_UI_ON_PC = false;
        public const bool TEST_PRESS_BUILD = false;
        public const int START_COGNITION_POINT = 0;
        public const float RAGDOLL_BASE_PUSH_STRENGTH = 27f;
        public const float STEP_WAIT_NODE_AUTO_SKIP_SECURITY_DURATION = 10f;
        public const bool UNLOCK_ALL_SECTORS = false;

        /// <summary>
        /// Unlike the const values above, which are copied into calling code when it compiles,
        /// these static fields are read each time they are used, so changing one at runtime takes
        /// effect for every later reader.
        /// </summary>
        public static SystemLanguage TEST_LANGUAGE = SystemLanguage.English;
        public static bool OVERRIDE_FIRST_LOADED_SCENE = false;
        public static bool OVERRIDE_CONTROLLER_TYPE = true;
        public static ControllerManager.CONTROLLER_TYPE OVERRIDED_CONTROLLER_TYPE = ControllerManager.CONTROLLER_TYPE.MOUSE;
        public static bool TEST_PRESS_BUILD_CREATE_DATA = false;

        private const bool USE_TECHPRIEST_TEST_DATA = false;
        private const bool USE_BLUEPRINT_TEST_DATA = false;
        private const bool USE_SHIP_SKILL_TEST_DATA = false;
        private const bool USE_TROOP_TEST_DATA = false;
        private const bool USE_MISSION_TEST_DATA = false;

        /// <summary>
        /// Canticles and levels a new game starts with; the dictionary is static and mutable, so
        /// any entry added or changed here is seen by every later reader in the session.
        /// </summary>
        public static Dictionary<CANTICLE, CANTICLE_LEVEL> DEFAULT_CANTICLES = new Dictionary<CANTICLE, CANTICLE_LEVEL>()
        {
            { CANTICLE.LITANY_OF_LIFE, CANTICLE_LEVEL.LVL_1 }
        };

        /// <summary>
        /// Starting techpriests come from the MechanicusLibrary asset, and the blueprints, ship
        /// skills and troops below come from the same library; each method returns whatever list
        /// that library holds.
        /// </summary>
        public static List<TechpriestDataBase> GetDefaultTechpriests()
        {
            return AssetLibrary.Get<MechanicusLibrary>().newGameTechpriests;
        }

        public static List<Blueprint> GetDefaultBlueprints()
        {
            return AssetLibrary.Get<MechanicusLibrary>().newGameBlueprints;
        }

        public static List<ShipSkill> GetDefaultShipSkills()
        {
            return AssetLibrary.Get<MechanicusLibrary>().newGameShipSkill;
        }

        public static List<TroopBlueprint> GetDefaultTroops()
        {
            return AssetLibrary.Get<MechanicusLibrary>().newGameTroopBlueprint;
        }

        /// <summary>
        /// Mission setup is read from MissionLibrary, which is a different library from the one
        /// that holds the new-game rosters.
        /// </summary>
        public static MissionConfig GetMissionConfig()
        {
            return AssetLibrary.Get<MissionLibrary>().missions;
        }

        /// <summary>
        /// Builds a newline-separated report of "label: value" lines, with no newline after the
        /// last one, from the game version, the save-object reference count and Unity SystemInfo
        /// hardware fields.
        /// </summary>
        public static string ReportDefaultInfo()
        {
            string reportDefaultInfo = "Game Version: " + VERSION + "\n";
            // The reference count is read when the report is built, so it reflects that moment
            // only.
            reportDefaultInfo += "Save Data Object Ref count: " + SaveDataBaseObject.GetRefObjectsCount() + "\n";
            reportDefaultInfo += "SystemInfo.deviceType: " + SystemInfo.deviceType + "\n";
            reportDefaultInfo += "SystemInfo.deviceName: " + SystemInfo.deviceName + "\n";
            reportDefaultInfo += "SystemInfo.deviceModel: " + SystemInfo.deviceModel + "\n";
            reportDefaultInfo += "SystemInfo.deviceType: " + SystemInfo.deviceType + "\n";
            reportDefaultInfo += "SystemInfo.operatingSystem: " + SystemInfo.operatingSystem + "\n";
            reportDefaultInfo += "SystemInfo.operatingSystemFamily: " + SystemInfo.operatingSystemFamily + "\n";
            reportDefaultInfo += "SystemInfo.systemMemorySize: " + SystemInfo.systemMemorySize + "\n";
            reportDefaultInfo += "SystemInfo.graphicsDeviceID: " + SystemInfo.graphicsDeviceID + "\n";
            reportDefaultInfo += "SystemInfo.graphicsDeviceName: " + SystemInfo.graphicsDeviceName + "\n";
            reportDefaultInfo += "SystemInfo.graphicsDeviceType: " + SystemInfo.graphicsDeviceType + "\n";
            reportDefaultInfo += "SystemInfo.graphicsDeviceVendor: " + SystemInfo.graphicsDeviceVendor + "\n";
            reportDefaultInfo += "SystemInfo.graphicsDeviceVendorID: " + SystemInfo.graphicsDeviceVendorID + "\n";
            reportDefaultInfo += "SystemInfo.graphicsDeviceVersion: " + SystemInfo.graphicsDeviceVersion;
            return reportDefaultInfo;
        }
    }
}

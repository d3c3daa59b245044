/*
 * Static platform descriptors for achievements and DLC, per-platform config classes, and the scene
 * names the game loads. AchievementConfig keeps 35 achievement records in static fields that its
 * static constructor fills. Each record pairs one achievement with its Steam, GOG and Origin
 * identifiers and a text. AchievementUnlockConstraint is separate from that table: it reads the
 * current save through SaveManager.Get() and reports whether the save settings disable
 * achievements. DlcConfig and the platform config classes hand fixed values to the ZenveVik
 * platform layer through its interfaces. SceneConfig holds scene names as constants and as
 * read-only properties.
 */
using ZenveVik.Platform;
using Mechanicus.Saves;
using UnityEngine;

namespace Mechanicus.Config
{
    /// <summary>
    /// Callers read the descriptors as static fields. The records are plain data; this class never
    /// unlocks anything itself.
    /// </summary>
    public static class AchievementConfig
    {
        /// <summary>
        /// Each field stays null until the static constructor runs, and the runtime runs it before
        /// any static member of this class can be read.
        /// </summary>
        public static PlatformAchievement ACH_BASE_1;
        public static PlatformAchievement ACH_BASE_2;
        public static PlatformAchievement ACH_BASE_3;
        public static PlatformAchievement ACH_BASE_4;
        public static PlatformAchievement ACH_BASE_5;
        public static PlatformAchievement ACH_BASE_6;
        public static PlatformAchievement ACH_BASE_7;
        public static PlatformAchievement ACH_BASE_8;
        public static PlatformAchievement ACH_BASE_9;
        public static PlatformAchievement ACH_BASE_10;
        public static PlatformAchievement ACH_BASE_11;
        public static PlatformAchievement ACH_BASE_12;
        public static PlatformAchievement ACH_BASE_13;
        public static PlatformAchievement ACH_BASE_14;
        public static PlatformAchievement ACH_BASE_15;
        public static PlatformAchievement ACH_BASE_16;
        public static PlatformAchievement ACH_BASE_17;
        public static PlatformAchievement ACH_BASE_18;
        public static PlatformAchievement ACH_BASE_19;
        public static PlatformAchievement ACH_BASE_20;
        public static PlatformAchievement ACH_BASE_21;
        public static PlatformAchievement ACH_BASE_22;
        public static PlatformAchievement ACH_BASE_23;
        public static PlatformAchievement ACH_BASE_24;
        public static PlatformAchievement ACH_BASE_25;
        public static PlatformAchievement ACH_BASE_26;
        public static PlatformAchievement ACH_BASE_27;
        public static PlatformAchievement ACH_BASE_28;
        public static PlatformAchievement ACH_BASE_29;
        public static PlatformAchievement ACH_BASE_30;
        public static PlatformAchievement ACH_BASE_31;
        public static PlatformAchievement ACH_BASE_32;
        public static PlatformAchievement ACH_BASE_33;
        public static PlatformAchievement ACH_BASE_34;
        public static PlatformAchievement ACH_BASE_35;

        /// <summary>
        /// Returns true only when a save is loaded, it has ark data, that data has settings, and
        /// those settings report achievements disabled. Any missing link in that chain returns
        /// false rather than throwing.
        /// </summary>
        public static bool AchievementUnlockConstraint()
        {
            // SaveManager.Get() is called again for each step, so the check reads the save that is
            // current at that moment. The || operator stops at the first missing object, so the
            // later member accesses never dereference null.
            if (SaveManager.Get() == default
                || SaveManager.Get().dataArk == default
                || SaveManager.Get().dataArk.Settings == default)
            {
                return false;
            }

            // Reached only with a full save, ark data and settings chain; the answer then comes
            // from the settings alone.
            if (SaveManager.Get().dataArk.Settings.AchievementsDisabled())
            {
                return true;
            }

            return false;
        }

        // <summary>
        // ACHIEVEMENT DATA
        // </summary>
        static AchievementConfig()
        {
            // Every entry sets steamId and gogId to its own field name. originId equals the field
            // number only for ACH_BASE_1 to ACH_BASE_10. For example, ACH_BASE_12 uses originId
            // "11" while ACH_BASE_11 uses "23", so code must read originId from the record and
            // never compute it from the index.
            ACH_BASE_1 = new PlatformAchievement
            {
                steamId = "ACH_BASE_1",
                originId = "1",
                gogId = "ACH_BASE_1",
                description = "Survive the first mission"
            };
            ACH_BASE_2 = new PlatformAchievement
            {
                steamId = "ACH_BASE_2",
                originId = "2",
                gogId = "ACH_BASE_2",
                description = "Defeat Agrolekh"
            };
            ACH_BASE_3 = new PlatformAchievement
            {
                steamId = "ACH_BASE_3",
                originId = "3",
                gogId = "ACH_BASE_3",
                description = "Defeat Ekropis"
            };
            ACH_BASE_4 = new PlatformAchievement
            {
                steamId = "ACH_BASE_4",
                originId = "4",
                gogId = "ACH_BASE_4",
                description = "Defeat Ubjao"
            };
            ACH_BASE_5 = new PlatformAchievement
            {
                steamId = "ACH_BASE_5",
                originId = "5",
                gogId = "ACH_BASE_5",
                description = "Defeat Mhelob"
            };
            ACH_BASE_6 = new PlatformAchievement
            {
                steamId = "ACH_BASE_6",
                originId = "6",
                gogId = "ACH_BASE_6",
                description = "Defeat Neftusk"
            };
            ACH_BASE_7 = new PlatformAchievement
            {
                steamId = "ACH_BASE_7",
                originId = "7",
                gogId = "ACH_BASE_7",
                description = "Have a Tech-Priest unlock a full Discipline tree"
            };
            ACH_BASE_8 = new PlatformAchievement
            {
                steamId = "ACH_BASE_8",
                originId = "8",
                gogId = "ACH_BASE_8",
                description = "Have a Tech-Priest unlock two full Discipline trees"
            };
            ACH_BASE_9 = new PlatformAchievement
            {
                steamId = "ACH_BASE_9",
                originId = "9",
                gogId = "ACH_BASE_9",
                description = "Reach 50% in the awakening gauge"
            };
            ACH_BASE_10 = new PlatformAchievement
            {
                steamId = "ACH_BASE_10",
                originId = "10",
                gogId = "ACH_BASE_10",
                description = "Complete a mission without using any Canticles"
            };
            // originId "23" breaks the running sequence. The next entries then step down by one
            // from their field number: ACH_BASE_12 is "11" and ACH_BASE_13 is "12".
            ACH_BASE_11 = new PlatformAchievement
            {
                steamId = "ACH_BASE_11",
                originId = "23",
                gogId = "ACH_BASE_11",
                description = "Find and unlock a hidden moment"
            };
            ACH_BASE_12 = new PlatformAchievement
            {
                steamId = "ACH_BASE_12",
                originId = "11",
                gogId = "ACH_BASE_12",
                description = "Reach a four Tech-Priest cohort"
            };
            ACH_BASE_13 = new PlatformAchievement
            {
                steamId = "ACH_BASE_13",
                originId = "12",
                gogId = "ACH_BASE_13",
                description = "Reach a six Tech-Priest cohort"
            };
            // This entry has originId "0", and its description repeats its key instead of a
            // sentence like the other entries.
            ACH_BASE_14 = new PlatformAchievement
            {
                steamId = "ACH_BASE_14",
                originId = "0",
                gogId = "ACH_BASE_14",
                description = "ACH_BASE_14"
            };
            ACH_BASE_15 = new PlatformAchievement
            {
                steamId = "ACH_BASE_15",
                originId = "13",
                gogId = "ACH_BASE_15",
                description = "Unlock Skitarii Ranger Alpha"
            };
            ACH_BASE_16 = new PlatformAchievement
            {
                steamId = "ACH_BASE_16",
                originId = "14",
                gogId = "ACH_BASE_16",
                description = "Unlock Skitarii Ranger"
            };
            ACH_BASE_17 = new PlatformAchievement
            {
                steamId = "ACH_BASE_17",
                originId = "15",
                gogId = "ACH_BASE_17",
                description = "Unlock Skitarii Vanguard Alpha"
            };
            ACH_BASE_18 = new PlatformAchievement
            {
                steamId = "ACH_BASE_18",
                originId = "16",
                gogId = "ACH_BASE_18",
                description = "Unlock Skitarii Vanguard"
            };
            ACH_BASE_19 = new PlatformAchievement
            {
                steamId = "ACH_BASE_19",
                originId = "17",
                gogId = "ACH_BASE_19",
                description = "Unlock Kataphron Breacher"
            };
            ACH_BASE_20 = new PlatformAchievement
            {
                steamId = "ACH_BASE_20",
                originId = "18",
                gogId = "ACH_BASE_20",
                description = "Unlock Kastelan Robot"
            };
            ACH_BASE_21 = new PlatformAchievement
            {
                steamId = "ACH_BASE_21",
                originId = "19",
                gogId = "ACH_BASE_21",
                description = "Defeat Szaregon"
            };
            ACH_BASE_22 = new PlatformAchievement
            {
                steamId = "ACH_BASE_22",
                originId = "20",
                gogId = "ACH_BASE_22",
                description = "Defeat Szaregon before the final countdown"
            };
            ACH_BASE_23 = new PlatformAchievement
            {
                steamId = "ACH_BASE_23",
                originId = "21",
                gogId = "ACH_BASE_23",
                description = "Side with Videx"
            };
            ACH_BASE_24 = new PlatformAchievement
            {
                steamId = "ACH_BASE_24",
                originId = "22",
                gogId = "ACH_BASE_24",
                description = "Side with Scaevola"
            };
            ACH_BASE_25 = new PlatformAchievement
            {
                steamId = "ACH_BASE_25",
                originId = "24",
                gogId = "ACH_BASE_25",
                description = "Complete the game in hard mod"
            };
            ACH_BASE_26 = new PlatformAchievement
            {
                steamId = "ACH_BASE_26",
                originId = "25",
                gogId = "ACH_BASE_26",
                description = "Complete the game in impossible mod"
            };
            // ACH_BASE_27 and ACH_BASE_28 take originIds "33" and "34". ACH_BASE_29 to ACH_BASE_35
            // then continue with "26" to "32".
            ACH_BASE_27 = new PlatformAchievement
            {
                steamId = "ACH_BASE_27",
                originId = "33",
                gogId = "ACH_BASE_27",
                description = "Unlock Sicarian Infiltrator"
            };
            ACH_BASE_28 = new PlatformAchievement
            {
                steamId = "ACH_BASE_28",
                originId = "34",
                gogId = "ACH_BASE_28",
                description = "Unlock Sicarian Rustalker"
            };
            // The two literals are joined by the compiler into one description string, so
            // splitting the text changes nothing at run time.
            ACH_BASE_29 = new PlatformAchievement
            {
                steamId = "ACH_BASE_29",
                originId = "26",
                gogId = "ACH_BASE_29",
                description = "Complete the game with the setting Only melee weapon selected" +
                              " at the start of a game"
            };
            ACH_BASE_30 = new PlatformAchievement
            {
                steamId = "ACH_BASE_30",
                originId = "27",
                gogId = "ACH_BASE_30",
                description = "Complete the game with the setting AoE weapon disabled" +
                              " at the start of a game"
            };
            ACH_BASE_31 = new PlatformAchievement
            {
                steamId = "ACH_BASE_31",
                originId = "28",
                gogId = "ACH_BASE_31",
                description = "Complete the game with the setting Blackstone at start equals 0" +
                              " at the start of a game"
            };
            ACH_BASE_32 = new PlatformAchievement
            {
                steamId = "ACH_BASE_32",
                originId = "29",
                gogId = "ACH_BASE_32",
                description = "Complete the game with the setting Canticle number equals 0" +
                              " at the start of a game"
            };
            ACH_BASE_33 = new PlatformAchievement
            {
                steamId = "ACH_BASE_33",
                originId = "30",
                gogId = "ACH_BASE_33",
                description = "Complete the game with the Ironman mod activated"
            };
            ACH_BASE_34 = new PlatformAchievement
            {
                steamId = "ACH_BASE_34",
                originId = "31",
                gogId = "ACH_BASE_34",
                description = "Complete the game with the permadeath mod activated"
            };
            ACH_BASE_35 = new PlatformAchievement
            {
                steamId = "ACH_BASE_35",
                originId = "32",
                gogId = "ACH_BASE_35",
                description = "Complete the game with the Heretek content activated"
            };
        }
    }

    /// <summary>
    /// The three DLC descriptors are built by static field initializers when the class is first
    /// used. All of them set hasInEditor to true, and each has its own entitlement tag and file
    /// path under a DLC folder.
    /// </summary>
    public static class DlcConfig
    {
        public static PlatformDlc DLC_OMNISSIAH_EDITION = new PlatformDlc
        {
            name = "DLC_OMNISSIAH_EDITION",
            steamAppDlcId = 0,
            steamUrlStore =
                "https://store.steampowered.com/app/916250/Warhammer_40000_Mechanicus__Upgrade_to_" +
                "Omnissiah_Edition/",
            originEntitlementTag = "WARHAMMER_40K_MECH_ASW",
            gogProductId = 0,
            gogLinuxFilePath = "OmnissiahEdition/dlc.txt",
            hasInEditor = true
        };
        
        /// <summary>
        /// DLC_HERETECK and DLC_HERETECK_PLUS share the same steamUrlStore value. They differ only
        /// in name, originEntitlementTag and gogLinuxFilePath.
        /// </summary>
        public static PlatformDlc DLC_HERETECK = new PlatformDlc
        {
            name = "DLC_HERETECK",
            steamAppDlcId = 0,
            steamUrlStore =
                "https://store.steampowered.com/app/1049290/Warhammer_40000_Mechanicus__Heretek/",
            originEntitlementTag = "WARHAMMER_40K_MECH_HERETEK",
            gogProductId = 0,
            gogLinuxFilePath = "Heretek/dlc.txt",
            hasInEditor = true
        };
        
        public static PlatformDlc DLC_HERETECK_PLUS = new PlatformDlc
        {
            name = "DLC_HERETECK_PLUS",
            steamAppDlcId = 0,
            steamUrlStore =
                "https://store.steampowered.com/app/1049290/Warhammer_40000_Mechanicus__Heretek/",
            originEntitlementTag = "WARHAMMER_40K_MECH_HERETEK_PLUS",
            gogProductId = 0,
            gogLinuxFilePath = "HeretekPlus/dlc.txt",
            hasInEditor = true
        };
    }

    /// <summary>
    /// Both getters are explicit interface implementations, so they can only be called through an
    /// IGogConfig reference, not on a GogConfig variable. Each returns its private constant
    /// unchanged.
    /// </summary>
    public class GogConfig : IGogConfig
    {
        private const string CLIENT_ID = "YOUR_GOG_CLIENT_ID";
        private const string CLIENT_SECRET = "YOUR_GOG_CLIENT_SECRET";

        // <summary>
        // IGogConfig API
        // </summary>
        string IGogConfig.GetClientId()
        {
            return CLIENT_ID;
        }

        string IGogConfig.GetClientSecret()
        {
            return CLIENT_SECRET;
        }
    }

    /// <summary>
    /// This class and the other empty platform classes below declare no members of their own. They
    /// only mark a type that implements the matching ZenveVik interface.
    /// </summary>
    public class GogLinuxConfig : IGogLinuxConfig
    {
    }

    public class GooglePlayConfig : IUnityConfig
    {
    }

    public class XboxOneConfig : IXboxOneConfig
    {
    }

    /// <summary>
    /// GetAppId is an explicit ISteamConfig implementation that returns APP_ID as it stands. Code
    /// holding a SteamConfig must cast to the interface to call it.
    /// </summary>
    public class SteamConfig : ISteamConfig
    {
        private const uint APP_ID = 0;

        // <summary>
        // ISteamConfig API
        // </summary>
        uint ISteamConfig.GetAppId()
        {
            return APP_ID;
        }
    }

    public class SwitchConfig : ISwitchConfig
    {
    }

    public class UnityConfig : IUnityConfig
    {
    }

    public class Ps4Config : IPs4Config
    {
    }

    /// <summary>
    /// The fields marked const are copied into calling code at compile time, so changing one needs
    /// callers rebuilt. The =&gt; properties are evaluated on each read and return the same literal
    /// every time.
    /// </summary>
    public static class SceneConfig
    {
        public const string PC_HALF_NAME = "PC-HALF-TALRABEX";
        public const string INITIALIZE_SCENE_NAME = "Initialize";
        public const string CONFIG_SCENE_NAME = "Config";
        public const string META_ARK_SCENE_NAME = "ArkGlobal";
        public const string DUNGEON_EXPLORATION = "Exploration";
        public const string BATTLE_CONFIG_SCENE_NAME = "BattleConfig";

        // <summary>
        // Endings Cinematics
        // </summary>
        public const string ENDING_VICTORY_SCENE_NAME = "Ending_Illustration_Szaregon_Defeated";
        /// <summary>
        /// Although built from two literals, this is still a compile-time constant, because the
        /// compiler concatenates constant strings. The same holds for the other split ending names.
        /// </summary>
        public const string ENDING_DEFEATED_SCENE_NAME = "Ending_Illustration_" +
                                                         "Szaregon_Victorious";
        public const string ENDING_VICTORY_SCAEVOLA_SCENE_NAME = "Ending_Illustration_" +
                                                                 "Scaevola_Victorious";
        public const string ENDING_VICTORY_VIDEX_SCENE_NAME = "Ending_Illustration_" +
                                                              "Videx_Victorious";


        public const string ENDING_VICTORY_DLC_HERETEK_SCENE_NAME =
            "Ending_Illustration_ArkMechanicus";

        /// <summary>
        /// Expression-bodied static properties rather than constants. Each read returns the
        /// literal, so they cannot be used where C# demands a constant, such as in a switch case
        /// label.
        /// </summary>
        public static string CUTSCENE_01 => "01_Intro";
        public static string MAIN_MENU_SCENE_NAME => "MainMenu";
        public static string CONFIG_UI_SCENE_NAME => "ConfigUI";
        public static string META_UI_SCENE_NAME => "ArkUI";
        public static string DUNGEON_UI_SCENE_NAME => "DungeonUI";
    }
}

/*
 * Defines the on-disk save layout under Unity's persistent data folder: Saves/Temp for a save in
 * progress and Saves/<index> for each slot. The report and autosaves use fixed special indices,
 * with five autosave slots starting at -500.
 */
using System;
using System.IO;
using UnityEngine;

namespace Mechanicus.Saves
{
    public static class SaveUtils
    {
        public static string DirectorySeparator = Path.DirectorySeparatorChar.ToString();

        public const string SAVE_REPORT_NAME = "SaveReport";

        public const int SAVE_REPORT_INDEX = -1000;

        public const int AUTOSAVE_REPORT_INDEX = -500;

        public const int AUTOSAVE_NUMBER = 5;

        public const int AUTOSAVE_MINIMUM_DURATION_INTERVAL = 900;

        public static string GetRootSavePath()
        {
            return Application.persistentDataPath + DirectorySeparator + "Saves";
        }

        public static string GetTempProfilePath()
        {
            return SaveUtils.GetRootSavePath() + DirectorySeparator + "Temp";
        }

        /// <summary>
        /// -1000 maps to the SaveReport folder and every other index to its number. For example, 3
        /// gives Saves/3 and -500 gives Saves/-500.
        /// </summary>
        public static string GetProfilePath(int index)
        {
            if (index == -1000)
            {
                return SaveUtils.GetRootSavePath() + DirectorySeparator + "SaveReport";
            }

            return SaveUtils.GetRootSavePath() + DirectorySeparator + index;
        }

        public static Guid GetGuid(IObjectUnique obj)
        {
            // A null object yields Guid.Empty instead of throwing.
            if (obj == null)
            {
                return Guid.Empty;
            }
            return obj.GetGuid();
        }

        public static bool IsIndexAutosave(int index)
        {
            // True for -500 through -496 inclusive, the five autosave slots.
            return index >= -500 && index < 5 + (-500);
        }
    }
}

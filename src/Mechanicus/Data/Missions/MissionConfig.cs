/*
 * Hands out the mission list set in the inspector. Missions flagged as Heretek DLC are left out
 * unless the platform reports the DLC and the save settings turn it on.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using ZenveVik.Utils;
using Mechanicus.Dungeon.Data;
using Mechanicus.ArkMechanicus.Entities;
using Mechanicus.Saves;

namespace Mechanicus.Data.Missions
{
    public class MissionConfig : SerializedScriptableObject
    {
        [SerializeField]
        private List<Mission> missions = new List<Mission>();

        public IEnumerable<Mission> GetAllAvailableMissions()
        {
            if(ZenveVik.Platform.Platform.Get().HasDlc(Mechanicus.Config.DlcConfig.DLC_HERETECK) && SaveManager.Get().dataArk.Settings.HeretekDlc == true)
            {
            }

            // Runs lazily, so the DLC and settings check happens for each DLC mission while the
            // caller enumerates, not when the method is called; missions come back in list order.
            foreach (Mission mission in missions)
            {
                if(mission.IsMissionDlcHeretek() == true)
                {
                    if (!(ZenveVik.Platform.Platform.Get().HasDlc(Mechanicus.Config.DlcConfig.DLC_HERETECK) && SaveManager.Get().dataArk.Settings.HeretekDlc == true))
                    { continue; }
                }
                yield return mission;
            }
        }

        /// <summary>
        /// Reads index 0 with no DLC filter; an empty list throws ArgumentOutOfRangeException.
        /// </summary>
        public Mission GetFirstMission()
        {
            return missions[0];
        }
    }
}

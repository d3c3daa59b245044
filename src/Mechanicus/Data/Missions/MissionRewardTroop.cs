using System;
using System.Collections.Generic;
using Mechanicus.Data.Customizations;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.I2Localization;
using MechanicusLibrary = Mechanicus.Data.Libraries.MechanicusLibrary;
using ZenveVik.Utils;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// A troop given by the mission: a set one, or one drawn when the mission is offered among the
    /// troops the ark can recruit next (locked, with their previous tier already obtained).
    /// </summary>
    [Serializable]
    public class MissionRewardTroop : MissionReward
    {
        [SerializeField]
        private TroopBlueprint troopBlueprint;

        public MissionRewardTroop()
        {
        }

        public MissionRewardTroop(TroopBlueprint troopBlueprint)
        {
            this.troopBlueprint = troopBlueprint;
        }

        /// <summary>
        /// The set troop while it is locked and not excluded; otherwise a random locked troop whose
        /// previous tier is obtained, not excluded nor promised by another mission. Null when none
        /// is left.
        /// </summary>
        public TroopBlueprint PickTroopBlueprint(List<TroopBlueprint> excluded)
        {
            if (troopBlueprint != null)
            {
                if ((excluded == null || !excluded.Contains(troopBlueprint)) && !IsOwned(troopBlueprint))
                {
                    return troopBlueprint;
                }

                return null;
            }

            MechanicusLibrary library = AssetLibrary.Get<MechanicusLibrary>();
            if (library == null)
            {
                return null;
            }

            List<TroopBlueprint> candidates = new List<TroopBlueprint>();
            foreach (TroopBlueprint candidate in library.GetAvailableTroopBlueprints())
            {
                if (candidate == null || (excluded != null && excluded.Contains(candidate)) || IsOwned(candidate))
                {
                    continue;
                }

                if (candidate.requireTroop != null && !IsOwned(candidate.requireTroop))
                {
                    continue;
                }

                if (SaveManager.Get() != null && SaveManager.Get().dataArk != null && SaveManager.Get().dataArk.story != null
                    && SaveManager.Get().dataArk.story.TroopBlueprintAlreadyPicked(candidate))
                {
                    continue;
                }

                candidates.Add(candidate);
            }

            return candidates.GetRandom();
        }

        private static bool IsOwned(TroopBlueprint candidate)
        {
            return SaveManager.Get() != null && SaveManager.Get().dataArk != null && SaveManager.Get().dataArk.team != null
                && candidate.IsUnlocked();
        }

        public override Sprite GetIcon()
        {
            return troopBlueprint != null && troopBlueprint.troop != null ? troopBlueprint.troop.sprAvatar : null;
        }

        public override string GetName()
        {
            if (troopBlueprint == null || troopBlueprint.troop == null || string.IsNullOrEmpty(troopBlueprint.troop.unitName))
            {
                return string.Empty;
            }

            return I2LocalizationManager.TranslateAndFormat(troopBlueprint.troop.unitName);
        }

        /// <summary>
        /// Unlocks the troop for the ark.
        /// </summary>
        public override void GetReward()
        {
            if (troopBlueprint != null)
            {
                SaveManager.Get().dataArk.team.UnlockedTroop(troopBlueprint);
            }
        }
    }
}

using System;
using Mechanicus.ArkMechanicus.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.AssetLibrary;
using MechanicusLibrary = Mechanicus.Data.Libraries.MechanicusLibrary;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// Blackstone given by the mission: an amount between the gameplay config's mission minimum and
    /// maximum set by the reward's quality, or a fixed amount. The amount granted adds the save's
    /// blackstone modifier to the announced one.
    /// </summary>
    [Serializable]
    public class MissionRewardData : MissionReward
    {
        [SerializeField, Range(0, 1)]
        private float quality = 0.5f;

        [SerializeField]
        private bool overrideQuantity;

        [SerializeField]
        private int quantity;

        /// <summary>
        /// The announced amount, or with final the amount granted: the announced one plus the
        /// save's BlackstoneModifier percent, truncated (100 with a modifier of 25 gives 125).
        /// </summary>
        public int GetQuantity(bool final)
        {
            int baseQuantity = GetBaseQuantity();
            if (!final)
            {
                return baseQuantity;
            }

            float modifier = 0f;
            if (SaveManager.Get() != null && SaveManager.Get().dataArk != null && SaveManager.Get().dataArk.Settings != null)
            {
                modifier = SaveManager.Get().dataArk.Settings.BlackstoneModifier / 100f;
            }

            return baseQuantity + (int)(baseQuantity * modifier);
        }

        private int GetBaseQuantity()
        {
            if (overrideQuantity)
            {
                return quantity;
            }

            MechanicusLibrary library = AssetLibrary.Get<MechanicusLibrary>();
            if (library == null || library.gameplayConfig == null)
            {
                return 0;
            }

            return Mathf.RoundToInt(Mathf.Lerp(library.gameplayConfig.rewardMissionBlackstoneMin, library.gameplayConfig.rewardMissionBlackstoneMax, Mathf.Clamp01(quality)));
        }

        public override Sprite GetIcon()
        {
            UIDungeonLibrary library = AssetLibrary.Get<UIDungeonLibrary>();
            return library != null ? library.iconEventActionRewardBlackstone : null;
        }

        public override string GetName()
        {
            return GetQuantity(false).ToString();
        }

        /// <summary>
        /// Adds the granted amount to the ark's blackstone.
        /// </summary>
        public override void GetReward()
        {
            ArkMechanicusConfig.ResourceDataOwned += GetQuantity(true);
        }
    }
}

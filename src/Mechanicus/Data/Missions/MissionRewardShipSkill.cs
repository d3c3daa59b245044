using System;
using System.Collections.Generic;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.AssetLibrary;
using MechanicusLibrary = Mechanicus.Data.Libraries.MechanicusLibrary;
using ZenveVik.Utils;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// A ship skill given by the mission: a set one, or one drawn when the mission is offered among
    /// the library's random ship skills the ark does not have yet.
    /// </summary>
    [Serializable]
    public class MissionRewardShipSkill : MissionReward
    {
        [SerializeField]
        private ShipSkill shipSkill;

        public MissionRewardShipSkill()
        {
        }

        public MissionRewardShipSkill(ShipSkill shipSkill)
        {
            this.shipSkill = shipSkill;
        }

        /// <summary>
        /// The set ship skill while the ark lacks it and it is not excluded; otherwise a random one
        /// the ark lacks, not excluded nor promised by another mission. Null when none is left.
        /// </summary>
        public ShipSkill PickShipSkill(List<ShipSkill> excluded)
        {
            if (shipSkill != null)
            {
                if ((excluded == null || !excluded.Contains(shipSkill)) && !IsOwned(shipSkill))
                {
                    return shipSkill;
                }

                return null;
            }

            MechanicusLibrary library = AssetLibrary.Get<MechanicusLibrary>();
            if (library == null || library.randomShipSkills == null)
            {
                return null;
            }

            List<ShipSkill> candidates = new List<ShipSkill>();
            foreach (ShipSkill candidate in library.randomShipSkills)
            {
                if (candidate == null || (excluded != null && excluded.Contains(candidate)) || IsOwned(candidate))
                {
                    continue;
                }

                if (SaveManager.Get() != null && SaveManager.Get().dataArk != null && SaveManager.Get().dataArk.story != null
                    && SaveManager.Get().dataArk.story.ShipSkillAlreadyPicked(candidate))
                {
                    continue;
                }

                candidates.Add(candidate);
            }

            return candidates.GetRandom();
        }

        private static bool IsOwned(ShipSkill candidate)
        {
            return SaveManager.Get() != null && SaveManager.Get().dataArk != null && SaveManager.Get().dataArk.tech != null
                && candidate.IsUnlocked();
        }

        public override Sprite GetIcon()
        {
            return shipSkill != null ? shipSkill.icon : null;
        }

        public override string GetName()
        {
            return shipSkill != null ? shipSkill.GetDescription() : string.Empty;
        }

        /// <summary>
        /// Adds the ship skill to the ark, which applies its bonuses the first time.
        /// </summary>
        public override void GetReward()
        {
            if (shipSkill != null)
            {
                SaveManager.Get().dataArk.tech.AddShipSkill(shipSkill);
            }
        }
    }
}

using System;
using UnityEngine;

namespace Mechanicus.Data.Missions
{
    /// <summary>
    /// Something a mission objective gives when the mission succeeds: blackstone, a blueprint, a
    /// ship skill or a troop. The reward window lists them with their icon and name, then grants
    /// them.
    /// </summary>
    [Serializable]
    public abstract class MissionReward
    {
        /// <summary>
        /// Icon of the reward in the reward lists; null shows none.
        /// </summary>
        public abstract Sprite GetIcon();

        /// <summary>
        /// Translated name of the reward; empty when it has none.
        /// </summary>
        public abstract string GetName();

        /// <summary>
        /// Gives the reward to the ark in the current save.
        /// </summary>
        public abstract void GetReward();
    }
}

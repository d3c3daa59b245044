using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Equipments
{
    /// <summary>
    /// Saved machine spirit of a weapon: a gauge raised by the weapon's uses and lowered by
    /// canticles and prayers. The spirit is angry while the gauge is full.
    /// </summary>
    [Serializable]
    public class EquipmentBehaviourMachineSpiritData
    {
        public int value;

        public int valueMax;

        public bool IsAngry()
        {
            return valueMax > 0 && value >= valueMax;
        }

        /// <summary>
        /// Raises the gauge by nb, up to its maximum.
        /// </summary>
        public void Increase(int nb)
        {
            if (nb <= 0)
            {
                return;
            }

            value = valueMax > 0 ? Mathf.Min(valueMax, value + nb) : value + nb;
        }

        /// <summary>
        /// Lowers the gauge by nb, never below 0.
        /// </summary>
        public void Decrease(int nb)
        {
            if (nb <= 0)
            {
                return;
            }

            value = Mathf.Max(0, value - nb);
        }

        public void Reset()
        {
            value = 0;
        }
    }
}

/*
 * Asset holding an XP table and looking up the value for the level after the given one.
 */
using System;
using System.Collections.Generic;
using Mechanicus.Config;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Data.Customizations
{
    [CreateAssetMenu(menuName = "TechpriestXP")]
    public class TechpriestXP : ScriptableObject
    {
        [SerializeField]
        private List<int> values = new List<int>(50);

        /// <summary>
        /// Reads entry level + 1, clamped at both ends: a negative level gives entry 0 and, with 50
        /// entries, level 49 gives entry 49. The list must not be empty, since every path indexes
        /// it.
        /// </summary>
        public int GetXPForNextLevel(int level)
        {
            if (level < 0)
            {
                return values[0];
            }

            if (level + 1 >= values.Count)
            {
                return values[values.Count - 1];
            }

            return values[level + 1];
        }
    }
}

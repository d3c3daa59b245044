using System.Collections.Generic;
using JetBrains.Annotations;
using Sirenix.OdinInspector;
using UnityEngine;
using ZenveVik.Utils;

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// Every dungeon modifier, filled automatically from the listed folder.
    /// </summary>
    public class DungeonModifierConfig : SerializedScriptableObject
    {
        [AssetList(Path = "/Data/Configs/DungeonModifiers", AutoPopulate = true), SerializeField]
        private List<DungeonModifier> modifiers = new List<DungeonModifier>();

        /// <summary>
        /// A random modifier that is not in exclude, or null when none is left. Used to draw a new
        /// modifier without repeating one already active.
        /// </summary>
        [CanBeNull]
        public DungeonModifier GetRandom(IEnumerable<DungeonModifier> exclude = null)
        {
            List<DungeonModifier> candidates = new List<DungeonModifier>();
            HashSet<DungeonModifier> excluded = exclude != null ? new HashSet<DungeonModifier>(exclude) : new HashSet<DungeonModifier>();
            foreach (DungeonModifier modifier in modifiers)
            {
                if (modifier != null && !excluded.Contains(modifier))
                {
                    candidates.Add(modifier);
                }
            }

            return candidates.GetRandom();
        }
    }
}

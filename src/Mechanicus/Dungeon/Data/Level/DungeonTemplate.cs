using Mechanicus.Data.Missions;
using Sirenix.OdinInspector;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// A dungeon set up in advance, such as the one of the tutorial: the mission it plays and the
    /// awakening it starts at.
    /// </summary>
    [CreateAssetMenu(menuName = "Config/DungeonTemplate")]
    public class DungeonTemplate : SerializedScriptableObject
    {
        public Mission mission;

        /// <summary>
        /// Awakening value the dungeon starts at.
        /// </summary>
        public int awakeLevel;
    }
}

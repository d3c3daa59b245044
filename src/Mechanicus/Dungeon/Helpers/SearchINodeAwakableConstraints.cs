using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the nodes woken by the dungeon alarm.
    /// </summary>
    public static class SearchINodeAwakableConstraints
    {
        /// <summary>
        /// Awake once the alarm has reached the node's level; a node of LEVEL_0 is always awake.
        /// </summary>
        public static bool Awake(INodeAwakable nodeAwakable)
        {
            if (nodeAwakable == null)
            {
                return false;
            }

            return nodeAwakable.GetAwakeLevel() <= GetCurrentAlarmLevel();
        }

        private static AWAKE_LEVEL GetCurrentAlarmLevel()
        {
            if (DungeonManager.dungeonAwakeGauge == null)
            {
                return AWAKE_LEVEL.LEVEL_0;
            }

            return DungeonManager.dungeonAwakeGauge.GetCurrentAlarmLevel();
        }
    }
}

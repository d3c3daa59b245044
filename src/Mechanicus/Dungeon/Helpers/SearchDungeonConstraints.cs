using Mechanicus.Dungeon.Data.Level;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the expedition as a whole.
    /// </summary>
    public static class SearchDungeonConstraints
    {
        /// <summary>
        /// Whether the Necron awakening gauge runs in this expedition; Heretek missions have
        /// none.
        /// </summary>
        public static bool AwakeningGaugeActive()
        {
            if (DungeonManager.dungeonAwakeGauge == null)
            {
                return false;
            }

            return DungeonManager.mission == null || !DungeonManager.mission.IsMissionDlcHeretek();
        }
    }
}

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// Names of the alarm levels the battle rules test against. Each one is the AWAKE_LEVEL the
    /// gauge reports, so it compares directly with DungeonAwakeGauge.GetCurrentAlarmLevel.
    /// </summary>
    public static class DungeonAwakeLevel
    {
        public static class ALARM_LEVEL
        {
            public const AWAKE_LEVEL LEVEL1 = AWAKE_LEVEL.LEVEL_1;
            public const AWAKE_LEVEL LEVEL2 = AWAKE_LEVEL.LEVEL_2;
        }
    }
}

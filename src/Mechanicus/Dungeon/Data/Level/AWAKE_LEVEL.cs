namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// Alarm levels of the necron awakening gauge. Units and triggers marked with a level wake up
    /// once the gauge reaches it; the number shown to the player is the level's value.
    /// </summary>
    public enum AWAKE_LEVEL
    {
        LEVEL_0 = 0,
        LEVEL_1 = 1,
        LEVEL_2 = 2,
        LEVEL_3 = 3,
        LEVEL_4 = 4,
        LEVEL_5 = 5,
        LEVEL_6 = 6
    }
}

namespace Mechanicus.Dungeon.Config
{
    /// <summary>
    /// Reasons a skill or equipment cannot be used, executed or aimed; NONE means the action is
    /// allowed.
    /// </summary>
    public static class ActionErrorConfig
    {
        public enum ERROR
        {
            NONE,
            NODE_DEAD,
            CANT_ACTION,
            CANT_REPAIR,
            IS_AGGRO_IN_MELEE,
            LIMIT_USE_REACH,
            ALREADY_USED_IN_BATTLE,
            SKILL_COOLDOWN_ACTIVE,
            NOT_ENOUGHT_TACTICAL_POINT,
            NOT_ENOUGHT_ITEM,
            EQUIPMENT_BROKEN
        }
    }
}

namespace Mechanicus.Dungeon.Config
{
    /// <summary>
    /// Answers of the skill checks, named for the targeting questions they answer.
    /// </summary>
    public static class SkillConfig
    {
        /// <summary>
        /// Answers of ISkillInfo.CanTarget: VALID is the empty error; any other error tells why
        /// the target cannot be picked.
        /// </summary>
        public static class TARGET_STATUS
        {
            public const ActionErrorConfig.ERROR VALID = ActionErrorConfig.ERROR.NONE;
        }
    }
}

namespace Mechanicus.Dungeon.Blackbox
{
    public static class BlackboxConfig
    {
        /// <summary>
        /// Custom params a task or action carries and hands down to the tasks and actions it runs.
        /// STEP_LAYER holds a TimelineConfig.LAYER, STEP_SUB_LAYER a TimelineConfig.SUB_LAYER.
        /// </summary>
        public enum PARAMS
        {
            STEP_LAYER,
            STEP_SUB_LAYER
        }
    }
}

namespace Mechanicus.Config
{
    /// <summary>
    /// Ids given to tweens that must never run twice at once: the owner kills the tween with the
    /// same id before it starts a new one.
    /// </summary>
    public static class TweenConfig
    {
        public enum ID
        {
            /// <summary>
            /// The global "Nooslider" shader value that tints the screen for the noosphere view.
            /// </summary>
            TWEEN_ADJUST_COLOR,

            /// <summary>
            /// Weight of the noosphere post process volume.
            /// </summary>
            TWEEN_NOOSPHERE_POST_PROCESS_WEIGHT,

            /// <summary>
            /// Turn of a node's pivot; joined to the node's hash code so each node has its own id.
            /// </summary>
            TWEEN_LOOK_AT
        }
    }
}

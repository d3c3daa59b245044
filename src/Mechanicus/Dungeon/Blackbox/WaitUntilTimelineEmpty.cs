using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox
{
    /// <summary>
    /// Yield instruction that holds a blackbox routine until every step queued on the timeline,
    /// on every layer, has played. It keeps no state, so the one Default instance serves every
    /// wait.
    /// </summary>
    public class WaitUntilTimelineEmpty : CustomYieldInstruction
    {
        public static readonly WaitUntilTimelineEmpty Default = new WaitUntilTimelineEmpty();

        public override bool keepWaiting
        {
            get
            {
                return !BlackboxManager.timeline.IsEmpty();
            }
        }
    }
}

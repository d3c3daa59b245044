using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A block of living metal rises (or sinks) to a height above its base: the height is its
    /// state at once, and the pillar moves there over duration (at once with 0), calling onEnded
    /// when it is there.
    /// </summary>
    public class ActionLivingMetalRaiseTo : ActionItem<LivingMetal>
    {
        private readonly float height;
        private readonly float duration;
        private readonly System.Action onEnded;

        public ActionLivingMetalRaiseTo(LivingMetal livingMetal, float height, float duration, System.Action onEnded) : base(livingMetal)
        {
            this.height = height;
            this.duration = duration;
            this.onEnded = onEnded;
        }

        public override void ManageGameEffects()
        {
            if (item == null || item.data == null)
            {
                return;
            }

            item.data.height = height;
        }

        public override void ManageSteps()
        {
            if (item == null)
            {
                return;
            }

            AppendStep(new StepLivingMetalRaiseTo(item, height, duration, onEnded));
        }

        public override string ToString()
        {
            return base.ToString() + " height: " + height + " duration: " + duration;
        }
    }
}

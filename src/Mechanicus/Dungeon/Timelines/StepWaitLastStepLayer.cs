using Mechanicus.Dungeon.Blackbox;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Holds its own layer until every step queued on another layer, up to the moment this step
    /// was made, has played. Steps queued there afterwards are not waited for.
    /// </summary>
    public class StepWaitLastStepLayer : Step
    {
        readonly TimelineConfig.LAYER layer;
        readonly TimelineConfig.SUB_LAYER subLayer;
        readonly int count;

        public StepWaitLastStepLayer(TimelineConfig.LAYER layer, TimelineConfig.SUB_LAYER subLayer = TimelineConfig.SUB_LAYER.DEFAULT)
        {
            this.layer = layer;
            this.subLayer = subLayer;
            // Read now, before this step is queued, so a wait on its own layer does not wait for
            // itself.
            this.count = BlackboxManager.timeline.GetStepCount(layer, subLayer);
        }

        public override void Start()
        {

        }

        public override bool Update(float deltaTime)
        {
            return BlackboxManager.timeline.IsPlayed(layer, subLayer, count);
        }

        public override void End()
        {

        }

        public override string ToString()
        {
            return base.ToString() + " waiting for: " + layer + "/" + subLayer + " #" + count;
        }
    }
}

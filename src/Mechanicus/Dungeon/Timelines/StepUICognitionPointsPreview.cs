using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Previews on the cognition counter what the side would have left after spending the cost,
    /// such as the cost of the skill being prepared or of the units being deployed; a cost of 0
    /// ends the preview. Completes at once.
    /// </summary>
    public class StepUICognitionPointsPreview : StepItem<NodePlayer>
    {
        private readonly int cost;

        public StepUICognitionPointsPreview(NodePlayer nodePlayer, int cost) : base(nodePlayer)
        {
            this.cost = cost;
        }

        public override void Start()
        {
            if (item == null || item.data == null)
            {
                return;
            }

            UIManager.GetUI<UICognitionPoints>().Preview(item.data.tacticalPoint, cost);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }

        public override string ToString()
        {
            return base.ToString() + " cost: " + cost;
        }
    }
}

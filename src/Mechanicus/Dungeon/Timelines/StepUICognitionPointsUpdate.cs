using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows the cognition points the side owns now, as after a spend or a gain, and completes at
    /// once.
    /// </summary>
    public class StepUICognitionPointsUpdate : StepItem<NodePlayer>
    {
        public StepUICognitionPointsUpdate(NodePlayer nodePlayer) : base(nodePlayer)
        {
        }

        public override void Start()
        {
            if (item == null || item.data == null)
            {
                return;
            }

            UICognitionPoints ui = UIManager.GetUI<UICognitionPoints>();
            ui.Show();
            ui.SetPoints(item.data.tacticalPoint);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }
    }
}

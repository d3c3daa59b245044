using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows the Mechanicus turn banner, and completes at once.
    /// </summary>
    public class StepUITurnMechanicusShow : Step
    {
        public StepUITurnMechanicusShow() {}

        public override void Start()
        {
            UIManager.GetUI<UITurnMechanicus>().Show();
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

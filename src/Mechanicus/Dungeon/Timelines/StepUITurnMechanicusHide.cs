using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Hides the Mechanicus turn banner, and completes at once.
    /// </summary>
    public class StepUITurnMechanicusHide : Step
    {
        public StepUITurnMechanicusHide() {}

        public override void Start()
        {
            UIManager.GetUI<UITurnMechanicus>().Hide();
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

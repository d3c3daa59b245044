using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows the initiative bar, and completes at once.
    /// </summary>
    public class StepUITurnEntitiesShow : Step
    {
        public StepUITurnEntitiesShow() {}

        public override void Start()
        {
            UIManager.GetUI<UITurnEntities>().Show();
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

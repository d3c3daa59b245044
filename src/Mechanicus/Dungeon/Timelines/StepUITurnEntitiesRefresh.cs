using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Rebuilds the initiative bar from the current turn order, and completes at once.
    /// </summary>
    public class StepUITurnEntitiesRefresh : Step
    {
        public StepUITurnEntitiesRefresh() {}

        public override void Start()
        {
            UIManager.GetUI<UITurnEntities>().Refresh();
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

/*
 * Timeline step that calls RefreshBattleObjectives on the UIObjectives panel when it starts, and
 * reports itself finished on its first Update.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIObjectivesRefreshBattle : Step
    {
        public StepUIObjectivesRefreshBattle() {}

        public override void Start()
        {
            UIManager.GetUI<UIObjectives>().RefreshBattleObjectives();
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

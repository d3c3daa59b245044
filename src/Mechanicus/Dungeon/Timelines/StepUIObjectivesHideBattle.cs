/*
 * Timeline step that calls HideBattleObjectives on the UIObjectives panel when it starts, and
 * reports itself finished on its first Update.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIObjectivesHideBattle : Step
    {
        public StepUIObjectivesHideBattle() {}

        public override void Start()
        {
            UIManager.GetUI<UIObjectives>().HideBattleObjectives();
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

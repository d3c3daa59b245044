/*
 * Timeline step that calls CleanReward on the UIExploEvent panel, the same panel the AddReward
 * steps create their UIReward entries on, and finishes on its first Update.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonEventDialogCleanReward : Step 
    {
        public StepUIDungeonEventDialogCleanReward() {}

        public override void Start()
        {
            UIManager.GetUI<UIExploEvent>().CleanReward();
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

/*
 * Timeline step that hides the UINecronAwakening popup when it starts, then reports itself
 * finished on its first Update with no cleanup in End.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonAwakePopupHide : Step 
    {
        public StepUIDungeonAwakePopupHide() {}

        public override void Start()
        {
            UIManager.GetUI<UINecronAwakening>().Hide();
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

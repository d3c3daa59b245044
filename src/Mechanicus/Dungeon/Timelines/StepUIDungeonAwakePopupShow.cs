/*
 * Timeline step that opens the UINecronAwakening popup for one DungeonModifier. The modifier is
 * captured at construction and handed to the popup only when Start runs, after which the step
 * finishes on its first Update.
 */
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIDungeonAwakePopupShow : Step 
    {
        private DungeonModifier modifier;

        public StepUIDungeonAwakePopupShow(DungeonModifier modifier)
        {
            this.modifier = modifier;
        }

        public override void Start()
        {
            UIManager.GetUI<UINecronAwakening>().Show(modifier);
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

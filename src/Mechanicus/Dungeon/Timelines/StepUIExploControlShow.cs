/*
 * Timeline step that shows the UIExploControl panel and refreshes the canticle and initiative
 * panels beside it with current values read from DungeonManager and SearchNodePlayerConstraints in
 * Start. It finishes on its first Update.
 */
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIExploControlShow : Step
    {
        public StepUIExploControlShow() {}

        public override void Start()
        {
            UIManager.GetUI<UIExploControl>().Show();
            // Remaining canticles are the total minus those used: with 5 in
            // DungeonManager.canticles and 2 in canticlesUsed, the panel gets 3.
            UIManager.GetUI<UIExploCanticle>().Refresh(DungeonManager.canticles.Count - DungeonManager.canticlesUsed.Count);
            UIManager.GetUI<UIExploInitiative>().Refresh(SearchNodePlayerConstraints.GetInitiative());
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

/*
 * Timeline step that hides the three exploration panels together, UIExploControl, UIExploCanticle
 * and UIExploInitiative, in Start, and finishes on its first Update.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIExploControlHide : Step
    {
        public StepUIExploControlHide() {}

        public override void Start()
        {
            UIManager.GetUI<UIExploControl>().Hide();
            UIManager.GetUI<UIExploCanticle>().Hide();
            UIManager.GetUI<UIExploInitiative>().Hide();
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

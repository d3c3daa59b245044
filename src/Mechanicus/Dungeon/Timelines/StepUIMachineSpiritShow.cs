/*
 * Timeline step that shows the UIBgMachineSpirit background panel in Start, calling Show with no
 * arguments, and reports itself finished on its first Update with no cleanup.
 */
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    public class StepUIMachineSpiritShow : Step 
    {
        private bool onlyCritical;

        public StepUIMachineSpiritShow(bool onlyCritical)
        {
            this.onlyCritical = onlyCritical;
        }

        public override void Start()
        {
            UIManager.GetUI<UIBgMachineSpirit>().Show();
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

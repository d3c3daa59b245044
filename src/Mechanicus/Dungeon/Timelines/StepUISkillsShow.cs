using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.UI;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Fills the skill bar with the skills and equipment of the given unit and shows it, and
    /// completes at once. A playable that cannot be controlled leaves the bar as it is.
    /// </summary>
    public class StepUISkillsShow : StepItem<INodePlayable>
    {
        public StepUISkillsShow(INodePlayable nodePlayable) : base(nodePlayable)
        {
        }

        public override void Start()
        {
            INodeControllable nodeControllable = item as INodeControllable;
            if (nodeControllable == null)
            {
                return;
            }

            UIManager.GetUI<UISkills>().Display(nodeControllable);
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

using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The health of a unit becomes known to the player, as if it had been in the main
    /// noosphere: its health bar shows its values from now on. With showHealth the bar is also
    /// shown for a moment, so the player sees what was revealed.
    /// </summary>
    public class ActionINodeDestroyableRevealLife : ActionItem<INodeDestroyable>
    {
        private const float SHOW_DURATION = 1.5f;

        private readonly bool showHealth;

        public ActionINodeDestroyableRevealLife(INodeDestroyable nodeDestroyable, bool showHealth = true) : base(nodeDestroyable)
        {
            this.showHealth = showHealth;
        }

        public override void ManageGameEffects()
        {
            INodeNoospherable nodeNoospherable = item as INodeNoospherable;
            if (nodeNoospherable == null)
            {
                return;
            }

            nodeNoospherable.HasBeenInMainNoosphere = true;
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            if (showHealth)
            {
                AppendStep(new StepHUDINodeDestroyableHealthShow(item));
            }

            AppendStep(new StepHUDINodeDestroyableHealthReveal(item));

            if (showHealth)
            {
                AppendStep(new StepWait(SHOW_DURATION));
                AppendStep(new StepHUDINodeDestroyableHealthHide(item));
            }
        }
    }
}

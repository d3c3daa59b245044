using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Sets the turns left before a knocked-out unit gets up (never below 0) and shows the new
    /// count on its health bar.
    /// </summary>
    public class ActionINodeDestroyableKnockoutRefresh : ActionItem<INodeDestroyable>
    {
        private readonly int reviveCountdown;

        public ActionINodeDestroyableKnockoutRefresh(INodeDestroyable nodeDestroyable, int reviveCountdown) : base(nodeDestroyable)
        {
            this.reviveCountdown = reviveCountdown;
        }

        public override void ManageGameEffects()
        {
            if (item == null)
            {
                return;
            }

            item.ReviveCountdown = Mathf.Max(0, reviveCountdown);
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            AppendStep(new StepHUDINodeDestroyableHealthRefresh(item));
        }

        public override string ToString()
        {
            return base.ToString() + " countdown: " + reviveCountdown;
        }
    }
}

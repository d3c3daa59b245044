using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Death of a unit: the unit's own death hook runs, its health bar goes and it falls in its
    /// death pose, where it lies until it is disintegrated or reanimated.
    /// </summary>
    public class ActionINodeDestroyableKilledDefault : ActionINodeDestroyableKilled
    {
        public ActionINodeDestroyableKilledDefault(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }

        public override void ManageGameEffects()
        {
            if (item == null)
            {
                return;
            }

            item.Die();
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            AppendStep(new StepHUDINodeDestroyableHealthHide(item));
            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Hurt_Melee_Death));
        }
    }
}

using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Fall of a unit that can still be brought back (a techpriest, a heretek techpriest or boss):
    /// unlike a death, the unit's death hook does not run and it keeps its place on the board with
    /// no health left; the knock-out that follows starts its countdown. Its model lies down (the
    /// boss's revivable model shows its dead state) and its health bar shows it knocked out.
    /// </summary>
    public class ActionINodeDestroyableKilledTechpriestRevivable : ActionINodeDestroyableKilled
    {
        public ActionINodeDestroyableKilledTechpriestRevivable(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }

        public override void ManageGameEffects()
        {
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Hurt_Melee_Death));

            NodeRendererXenariteBossRevivable bossRenderer = item.Get().nodeRenderer != null
                ? item.Get().nodeRenderer.Get<NodeRendererXenariteBossRevivable>()
                : null;
            if (bossRenderer != null)
            {
                AppendStep(new StepNodeRendererXenariteBossRevivableDead(bossRenderer));
            }

            AppendStep(new StepHUDINodeDestroyableHealthRefresh(item));
        }
    }
}

using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The body of a dead unit leaves the board: the unit is despawned (out of every search, and
    /// remembered by the battle so a load removes it again), its turns leave the turn order and
    /// its model is hidden. A unit that must stay on the board (CanDespawn false, as a
    /// knocked-out techpriest) only loses its health bar.
    /// </summary>
    public class ActionINodeDestroyableDisintegrateDefault : ActionINodeDestroyableDisintegrate
    {
        private bool despawned;

        public ActionINodeDestroyableDisintegrateDefault(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }

        public override void ManageGameEffects()
        {
            if (item == null || !item.CanDespawn())
            {
                return;
            }

            ActionNodeDespawn.Despawn(item);
            despawned = true;

            INodeControllable nodeControllable = item as INodeControllable;
            if (nodeControllable != null && BattleManager.TurnManager != null)
            {
                BattleManager.TurnManager.Remove(nodeControllable);
            }
        }

        public override void ManageSteps()
        {
            if (item == null || item.Get() == null)
            {
                return;
            }

            AppendStep(new StepHUDINodeDestroyableHealthHide(item));
            if (despawned)
            {
                AppendStep(new StepGameObjectHide(item.Get().gameObject));
                AppendStep(new StepUITurnEntitiesRefresh());
            }
        }
    }
}

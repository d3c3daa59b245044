using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Death of a unit in the way the unit gives (INodeDestroyable.GetActionKill), the default
    /// death when it gives none. The params given to the factory go to that action.
    /// </summary>
    public class ActionINodeDestroyableKilledFactory : ActionItem<INodeDestroyable>, IActionFactory
    {
        private Action action;

        public ActionINodeDestroyableKilledFactory(INodeDestroyable nodeDestroyable) : base(nodeDestroyable)
        {
        }

        public Action GetAction()
        {
            if (action == null)
            {
                action = item != null ? item.GetActionKill() : null;
                if (action == null)
                {
                    action = new ActionINodeDestroyableKilledDefault(item);
                }
            }

            foreach (var param in GetCustomParams())
            {
                if (!action.GetCustomParams().ContainsKey(param.Key))
                {
                    action.AddParam(param.Key, param.Value);
                }
            }

            return action;
        }

        public override void ManageGameEffects()
        {
            GetAction().ManageGameEffects();
        }

        public override void ManageSteps()
        {
            GetAction().ManageSteps();
        }
    }
}

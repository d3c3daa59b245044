using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Start of a move in the way of the moving node: servoskulls and scarabs have their own
    /// (sounds, walk animation), every other node the common one. The params given to the
    /// factory go to that action.
    /// </summary>
    public class ActionINodeSkillableMoveBeganFactory : ActionItem<INodeSkillable>, IActionFactory
    {
        private Action action;

        public ActionINodeSkillableMoveBeganFactory(INodeSkillable nodeSkillable) : base(nodeSkillable)
        {
        }

        public Action GetAction()
        {
            if (action == null)
            {
                if (item is NodeServoskull nodeServoskull)
                {
                    action = new ActionNodeServoskullMoveBegan(nodeServoskull);
                }
                else if (item is NodeScarabs nodeScarabs)
                {
                    action = new ActionNodeScarabsMoveBegan(nodeScarabs);
                }
                else
                {
                    action = new ActionINodeSkillableMoveBegan(item);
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

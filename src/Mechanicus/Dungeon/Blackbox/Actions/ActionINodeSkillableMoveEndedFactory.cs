using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// End of a move in the way of the node that moved: servoskulls and scarabs have their own
    /// (sounds, end of the walk), every other node the common one. The params given to the
    /// factory go to that action.
    /// </summary>
    public class ActionINodeSkillableMoveEndedFactory : ActionItem<INodeSkillable>, IActionFactory
    {
        private Action action;

        public ActionINodeSkillableMoveEndedFactory(INodeSkillable nodeSkillable) : base(nodeSkillable)
        {
        }

        public Action GetAction()
        {
            if (action == null)
            {
                if (item is NodeServoskull nodeServoskull)
                {
                    action = new ActionNodeServoskullMoveEnded(nodeServoskull);
                }
                else if (item is NodeScarabs nodeScarabs)
                {
                    action = new ActionNodeScarabsMoveEnded(nodeScarabs);
                }
                else
                {
                    action = new ActionINodeSkillableMoveEnded(item);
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

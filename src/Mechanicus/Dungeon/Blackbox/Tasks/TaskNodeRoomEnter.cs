using System.Collections;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.GameEffects;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// A node carried into the battle room (by a platform coming up) enters play where it now
    /// stands: it takes that place on the grid, is listed again by the searches of the battle, and
    /// a unit becomes active so it can act, be targeted and be hurt.
    /// </summary>
    public class TaskNodeRoomEnter : TaskItem<Node>, ITaskInstant
    {
        public TaskNodeRoomEnter(Node node) : base(node)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null)
            {
                yield break;
            }

            foreach (INode node in item.GetComponents<INode>())
            {
                if (node == null)
                {
                    continue;
                }

                Apply(new GameEffectINodeChangePosition(node, item.transform.position));
                node.RefreshSearch();
            }

            INodePlayable nodePlayable = item.GetComponent<INodePlayable>();
            if (nodePlayable != null)
            {
                AddAction(new ActionINodeControllableSetActive(nodePlayable, true));
            }

            INodeDestroyable nodeDestroyable = item.GetComponent<INodeDestroyable>();
            if (nodeDestroyable != null)
            {
                AppendStep(new StepHUDINodeDestroyableHealthRefresh(nodeDestroyable));
            }
        }
    }
}

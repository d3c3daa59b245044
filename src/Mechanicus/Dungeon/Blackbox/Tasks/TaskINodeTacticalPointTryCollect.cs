using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Lets the servoskulls set on a holder of cognition points extract from it, each within
    /// what it may still collect this turn and the room left in the cognition gauge.
    /// </summary>
    public class TaskINodeTacticalPointTryCollect : TaskItem<INodeTacticalPointCollectable>
    {
        public TaskINodeTacticalPointTryCollect(INodeTacticalPointCollectable collectable) : base(collectable)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null || item.Get() == null)
            {
                yield break;
            }

            // Copied first: a collection may change who follows what.
            List<NodeServoskull> servoskulls = new List<NodeServoskull>(Search.NodeServoskull.GetAll());
            foreach (NodeServoskull servoskull in servoskulls)
            {
                if (servoskull == null || servoskull.data == null || servoskull.data.Follow != item.Get())
                {
                    continue;
                }

                if (!SearchAllConstraints.Active(servoskull))
                {
                    continue;
                }

                int nbTacticalPoint = SearchINodeTacticalPointCollectableConstraints.GetTacticalPointCollectable(servoskull, item);
                if (nbTacticalPoint <= 0)
                {
                    continue;
                }

                yield return Execute(new TaskINodeTacticalPointCollect(item, servoskull, nbTacticalPoint));
            }
        }
    }
}

using System.Collections;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Gives cognition points to a side. The Mechanicus never hold more than their cognition
    /// gauge, and a cognition-reducing buff of the side halves a gain (rounded down) or cancels
    /// it. A negative count takes points away, never below 0.
    /// </summary>
    public class TaskNodePlayerTacticalPointAdd : TaskItem<NodePlayer>, ITaskInstant
    {
        private readonly int nbTacticalPoint;

        /// <summary>
        /// Points the side really received, known once the task ran.
        /// </summary>
        public int added;

        public TaskNodePlayerTacticalPointAdd(NodePlayer nodePlayer, int nbTacticalPoint) : base(nodePlayer)
        {
            this.nbTacticalPoint = nbTacticalPoint;
        }

        public override IEnumerator Execute()
        {
            if (item == null || item.data == null || nbTacticalPoint == 0)
            {
                yield break;
            }

            int nb = nbTacticalPoint;
            if (nb > 0 && item.data.buffs != null)
            {
                BuffPlayerReduceCognition reduce = item.data.buffs.Get<BuffPlayerReduceCognition>();
                if (reduce != null)
                {
                    switch (reduce.type)
                    {
                        case BuffPlayerReduceCognition.TYPE.DIVIDE_BY_2:
                            nb /= 2;
                            break;
                        case BuffPlayerReduceCognition.TYPE.NO_COGNITION:
                            nb = 0;
                            break;
                    }
                }
            }

            int before = item.data.tacticalPoint;
            int after = Mathf.Max(0, before + nb);
            if (item == DungeonManager.GetMechanicus())
            {
                after = Mathf.Min(after, Mathf.Max(before, SearchNodePlayerConstraints.GetCognitionGaugeSize()));
            }

            item.data.tacticalPoint = after;
            added = after - before;

            AppendStep(new StepUICognitionPointsUpdate(item));
        }

        protected override string AddToStringInfo()
        {
            return "points: " + nbTacticalPoint;
        }
    }
}

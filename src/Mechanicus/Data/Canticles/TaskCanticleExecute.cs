using System;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;

namespace Mechanicus.Data.Canticles
{
    /// <summary>
    /// Effect of a canticle, set on the canticle asset. The canticle and the player who sings it
    /// are bound through Setup before the task runs.
    /// </summary>
    [Serializable]
    public abstract class TaskCanticleExecute : Task
    {
        [NonSerialized]
        protected Canticle canticle;

        [NonSerialized]
        protected NodePlayer nodePlayer;

        public TaskCanticleExecute Setup(Canticle canticle, NodePlayer nodePlayer)
        {
            this.canticle = canticle;
            this.nodePlayer = nodePlayer;
            return this;
        }

        public override IEnumerator Execute()
        {
            if (nodePlayer == null)
            {
                yield break;
            }

            yield return OnExecute();
        }

        protected abstract IEnumerator OnExecute();

        /// <summary>
        /// Living active units of the singing player that the canticle's target constraints
        /// accept.
        /// </summary>
        protected IEnumerable<INodeDestroyable> GetTargets()
        {
            foreach (INodeDestroyable nodeDestroyable in SearchINodeDestroyableFactory.GetAllActiveAlive())
            {
                if (nodeDestroyable.GetNodePlayer() != nodePlayer)
                {
                    continue;
                }

                if (canticle != null && !canticle.IsValid(nodeDestroyable))
                {
                    continue;
                }

                yield return nodeDestroyable;
            }
        }

        protected override string AddToStringInfo()
        {
            return "canticle: " + (canticle != null ? canticle.name : "none");
        }
    }
}

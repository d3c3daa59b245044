using System.Collections;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Prepare phase of the skills a techpriest gives to its servoskull: finds the servoskull
    /// the skill's owner commands.
    /// </summary>
    public abstract class TaskSkillServoskullPrepare : TaskINodeSkillableSkillPrepare
    {
        /// <summary>
        /// Servoskull of the skill's owner; null when it has none in the scene.
        /// </summary>
        protected NodeServoskull servoskull;

        protected TaskSkillServoskullPrepare()
        {
        }

        protected TaskSkillServoskullPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        /// <summary>
        /// Looks the servoskull up again, since it can be destroyed or change owner between two
        /// prepares.
        /// </summary>
        protected IEnumerator Refresh()
        {
            servoskull = GetServoskull(item);
            yield break;
        }

        /// <summary>
        /// The servoskull whose owner is the given node, inactive ones included; null when there
        /// is none.
        /// </summary>
        public static NodeServoskull GetServoskull(INodeSkillable owner)
        {
            if (owner == null || owner.Get() == null)
            {
                return null;
            }

            foreach (NodeServoskull nodeServoskull in UnityEngine.Object.FindObjectsOfType<NodeServoskull>(true))
            {
                if (nodeServoskull == null || nodeServoskull.data == null || nodeServoskull.data.Owner == null)
                {
                    continue;
                }

                if (nodeServoskull.data.Owner.Node == owner.Get())
                {
                    return nodeServoskull;
                }
            }

            return null;
        }
    }
}

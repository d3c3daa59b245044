using System.Collections;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Execute phase of the servoskull skills of a techpriest: binds the owner's servoskull, then
    /// spends the skill like any execute.
    /// </summary>
    public abstract class TaskSkillServoskullExecute : TaskINodeSkillableSkillExecute
    {
        /// <summary>
        /// Both hold the owner's servoskull: servoskull for node calls, nodeServoskull for its data
        /// and follow state.
        /// </summary>
        protected NodeServoskull servoskull;
        protected NodeServoskull nodeServoskull;

        protected TaskSkillServoskullExecute()
        {
        }

        protected TaskSkillServoskullExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        public override IEnumerator Execute()
        {
            servoskull = TaskSkillServoskullPrepare.GetServoskull(item);
            nodeServoskull = servoskull;

            yield return base.Execute();
        }
    }
}

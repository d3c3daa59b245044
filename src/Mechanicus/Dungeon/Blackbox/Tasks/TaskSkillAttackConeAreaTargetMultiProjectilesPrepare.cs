using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Cone prepare whose attack also gets the cone search, so it can strike the empty nodes of
    /// the cone.
    /// </summary>
    public abstract class TaskSkillAttackConeAreaTargetMultiProjectilesPrepare : TaskSkillAttackConeAreaTargetsPrepare
    {
        protected TaskSkillAttackConeAreaTargetMultiProjectilesPrepare() : base()
        {
        }

        protected TaskSkillAttackConeAreaTargetMultiProjectilesPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        protected override void AddAdditionnalInfo(ITaskNodeSkillableSkillAttack task)
        {
            base.AddAdditionnalInfo(task);

            TaskSkillAttackConeAreaTargetMultiProjectilesExecute execute = task as TaskSkillAttackConeAreaTargetMultiProjectilesExecute;
            if (execute != null)
            {
                execute.SetSearch(search);
            }
        }
    }
}

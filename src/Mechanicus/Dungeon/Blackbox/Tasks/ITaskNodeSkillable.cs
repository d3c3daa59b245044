using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Task of one skill of one skillable node. Tasks built with their empty constructor are bound
    /// through Setup.
    /// </summary>
    public interface ITaskNodeSkillable : ITask
    {
        void Setup(INodeSkillable nodeSkillable, ISkill skill);

        ISkill GetSkill();
    }
}

/*
 * Prepares the electric generator skill with no targeting or use overrides, so the base skill
 * preparation supplies all of that behaviour.
 */
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskSkillElectricGeneratorPrepare : TaskINodeSkillableSkillPrepare {

        public TaskSkillElectricGeneratorPrepare() : base() { }

        /// <summary>
        /// Passes the user and skill straight to the base.
        /// </summary>
        public TaskSkillElectricGeneratorPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill) { }
    }
}

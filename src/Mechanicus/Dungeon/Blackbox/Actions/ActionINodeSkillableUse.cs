using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A unit uses one of its skills. nbUse is what this use spends (1, or the distance of a
    /// move) and is added to what the skill spent this turn; nbUseInTurn and nbUseTotal are the
    /// counts after this use. The use counts for the battle, and a skill with a cooldown waits
    /// that many turns before it can be used again.
    /// </summary>
    public class ActionINodeSkillableUse : ActionItem<INodeSkillable>
    {
        private readonly ISkill skill;
        private readonly float nbUse;
        private readonly int nbUseInTurn;
        private readonly int nbUseTotal;

        public ActionINodeSkillableUse(INodeSkillable nodeSkillable, ISkill skill, float nbUse, int nbUseInTurn, int nbUseTotal) : base(nodeSkillable)
        {
            this.skill = skill;
            this.nbUse = nbUse;
            this.nbUseInTurn = nbUseInTurn;
            this.nbUseTotal = nbUseTotal;
        }

        public override void ManageGameEffects()
        {
            SkillData data = skill != null ? skill.GetData() : null;
            if (data == null)
            {
                return;
            }

            data.nbUse += nbUse;
            data.nbUseInTurn = nbUseInTurn;
            data.nbUseTotal = nbUseTotal;
            data.nbUseInFight++;

            SkillBehaviourCooldown skillBehaviourCooldown = skill.Get<SkillBehaviourCooldown>();
            if (skillBehaviourCooldown != null)
            {
                skillBehaviourCooldown.StartCooldown();
            }
        }

        /// <summary>
        /// The skill bar shows the uses left and the cooldown.
        /// </summary>
        public override void ManageSteps()
        {
            AppendStep(new StepUISkillsRefreshSkills());
        }

        public override string ToString()
        {
            return base.ToString() + " skill: " + skill + " nbUse: " + nbUse + " nbUseInTurn: " + nbUseInTurn + " nbUseTotal: " + nbUseTotal;
        }
    }
}

using System.Collections;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Counts the uses of the equipment a skill came from: its use counters go up, a consumable
    /// spends as many items, a breakable one wears (and may break), and a weapon's machine spirit
    /// grows angrier by the skill's increase for each use. Nothing is spent for 0 uses.
    /// </summary>
    public class TaskIEquipmentUse : TaskItem<IEquipment>, ITaskInstant
    {
        private readonly ISkill skill;

        private readonly int nbUse;

        public TaskIEquipmentUse(IEquipment equipment, ISkill skill, int nbUse) : base(equipment)
        {
            this.skill = skill;
            this.nbUse = nbUse;
        }

        public override IEnumerator Execute()
        {
            if (item == null || nbUse <= 0)
            {
                yield break;
            }

            EquipmentData data = item.GetDefaultData();
            if (data != null)
            {
                data.nbUseInTurn += nbUse;
                data.nbUseInFight += nbUse;
                data.nbUseTotal += nbUse;
            }

            EquipmentBehaviourConsumable consumable = item.Get<EquipmentBehaviourConsumable>();
            if (consumable != null)
            {
                consumable.Consume(nbUse);
            }

            EquipmentBehaviourBreakable breakable = item.Get<EquipmentBehaviourBreakable>();
            if (breakable != null)
            {
                breakable.Use(nbUse);
            }

            EquipmentBehaviourMachineSpirit machineSpirit = item.Get<EquipmentBehaviourMachineSpirit>();
            if (machineSpirit != null)
            {
                for (int i = 0; i < nbUse; i++)
                {
                    machineSpirit.Increase(skill);
                }
            }

            if (item.GetNodeSkillable() != null && item.GetNodeSkillable().IsMechanicus())
            {
                AppendStep(new StepUISkillsRefreshSkills());
            }
        }

        protected override string AddToStringInfo()
        {
            return "skill: " + skill + " uses: " + nbUse;
        }
    }
}

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// End of the battle for one node: the buffs it holds for the end of a battle run (a
    /// reanimation, the reset of a bonus built up in the fight), then what only lasts a fight is
    /// reset: the uses and cooldowns of its skills and equipment, and what it collected this turn.
    /// </summary>
    public class TaskNodeBattleEnd : TaskItem<Node>
    {
        public TaskNodeBattleEnd(Node node) : base(node)
        {
        }

        public override IEnumerator Execute()
        {
            if (item == null)
            {
                yield break;
            }

            INodeBuffable nodeBuffable = item.GetComponent<INodeBuffable>();
            if (nodeBuffable != null && nodeBuffable.GetBuffs() != null)
            {
                // Copied first: a task may add or remove buffs.
                List<IBuffTriggerEndBattle> buffs = nodeBuffable.GetBuffs().Gets<IBuffTriggerEndBattle>().ToList();
                foreach (IBuffTriggerEndBattle buff in buffs)
                {
                    ITaskBuff task = buff.GetTask();
                    if (task == null)
                    {
                        continue;
                    }

                    task.SetNodeBuffable(nodeBuffable);
                    task.SetBuff(buff as Buff);
                    yield return Execute(task);
                }
            }

            INodeSkillable nodeSkillable = item.GetComponent<INodeSkillable>();
            if (nodeSkillable != null && nodeSkillable.GetSkills() != null)
            {
                foreach (ISkill skill in nodeSkillable.GetSkills().GetAllSkills())
                {
                    SkillData data = skill != null ? skill.GetData() : null;
                    if (data == null)
                    {
                        continue;
                    }

                    data.nbUse = 0f;
                    data.nbUseInTurn = 0;
                    data.nbUseInFight = 0;
                    data.cooldown = 0;
                    data.nbCognitionPointSpent = 0;
                    data.hasOpportunityAttack = false;
                }
            }

            IEquipable equipable = item.GetComponent<IEquipable>();
            if (equipable != null && equipable.GetEquipedEquipments() != null)
            {
                foreach (IEquipment equipment in equipable.GetEquipedEquipments())
                {
                    EquipmentData data = equipment != null ? equipment.GetDefaultData() : null;
                    if (data == null)
                    {
                        continue;
                    }

                    data.nbUseInTurn = 0;
                    data.nbUseInFight = 0;
                }
            }

            INodeHacker hacker = item.GetComponent<INodeHacker>();
            if (hacker != null)
            {
                hacker.ResetCollect();
            }
        }
    }
}

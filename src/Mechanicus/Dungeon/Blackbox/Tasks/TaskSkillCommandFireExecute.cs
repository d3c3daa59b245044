using System.Collections;
using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Command fire: the caster gives the order, then every troop in the skill's reach that can
    /// hit the chosen enemy shoots it with its best base attack, one after the other, until the
    /// enemy falls. The troops spend nothing for these shots. The skill ends afterwards.
    /// </summary>
    public class TaskSkillCommandFireExecute : TaskINodeSkillableSkillExecute
    {
        private INodeDestroyable target;

        public TaskSkillCommandFireExecute()
        {
        }

        public TaskSkillCommandFireExecute(INodeSkillable nodeSkillable, ISkill skill, INodeDestroyable target) : base(nodeSkillable, skill)
        {
            this.target = target;
        }

        public override IEnumerator Execute()
        {
            yield return base.Execute();

            if (target != null && !SearchAllConstraints.Dead(target))
            {
                AppendStep(new StepINodeLookAt(item, target.GetCenterPosition(), 360f));
                AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Command, true));
                AppendStep(new StepWait(1f));

                foreach (INodeControllable troop in GetTroops())
                {
                    if (SearchAllConstraints.Dead(target))
                    {
                        break;
                    }

                    TargetDestroyableInfo targetInfo;
                    int lower;
                    int higher;
                    ISkill attackSkill = troop.GetBestBaseAttackOn(target, out targetInfo, out lower, out higher);
                    if (attackSkill == null || targetInfo == null || attackSkill.GetBehaviourTask() == null)
                    {
                        continue;
                    }

                    ITaskNodeSkillableSkillAttack attack = attackSkill.GetBehaviourTask().GetTaskAttackExecute();
                    if (attack == null)
                    {
                        continue;
                    }

                    SkillBehaviourTarget behaviourTarget = attackSkill.Get<SkillBehaviourTarget>();
                    if (behaviourTarget != null)
                    {
                        targetInfo.SetResearcher(behaviourTarget.GetDefaultInfo());
                    }

                    // The shot is ordered, not chosen by the troop, so it spends no use, point or
                    // equipment of the troop.
                    attack.SetAttackType(TaskConfig.TASK_ATTACK_TYPE.SPECIAL);
                    attack.AddTargetInfo(targetInfo);
                    if (!attack.CanExecute())
                    {
                        continue;
                    }

                    yield return Execute(attack);
                    yield return WaitUntilTimelineEmpty.Default;
                }
            }

            yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
        }

        /// <summary>
        /// The living troops of the caster's side in the skill's reach.
        /// </summary>
        private List<INodeControllable> GetTroops()
        {
            List<INodeControllable> troops = new List<INodeControllable>();
            SkillBehaviourTarget behaviourTarget = skill.Get<SkillBehaviourTarget>();
            if (behaviourTarget == null)
            {
                return troops;
            }

            TargetDestroyableSearch search = new TargetDestroyableSearch(item, behaviourTarget.GetDefaultInfo());
            search.SearchTarget();
            foreach (TargetDestroyableInfo info in search.GetTargets())
            {
                INodeControllable troop = info.GetTarget() as INodeControllable;
                if (troop == null || !troop.IsTroop() || troops.Contains(troop) || !SearchAllConstraints.ActiveAlive(troop))
                {
                    continue;
                }

                troops.Add(troop);
            }

            return troops;
        }

        protected override string AddToStringInfo()
        {
            return "target: " + target;
        }
    }
}

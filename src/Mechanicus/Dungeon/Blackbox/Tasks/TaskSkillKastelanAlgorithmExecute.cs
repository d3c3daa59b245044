/*
 * Resolves the Kastelan algorithm skill on its chosen target. After the base execute step, if the
 * target is a Kastelan robot, every skill it has tagged as a Kastelan protocol gets its cooldown
 * and uses this turn reset to zero, so it can be used again at once. The acting unit is then
 * framed by the camera and plays its interact animation. The target arrives through AddTargetInfo,
 * which must be called before Execute because Execute reads it without a null check.
 */
using System.Collections;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskSkillKastelanAlgorithmExecute : TaskINodeSkillableSkillExecute, ITaskNodeSkillableSkillAttack, ITaskNodeSkillableSkillTargetDestroyable
    {
        private TargetDestroyableInfo target;
        
        public TaskSkillKastelanAlgorithmExecute()
        {
        }

        public TaskSkillKastelanAlgorithmExecute(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        public override IEnumerator Execute()
        {
            yield return base.Execute();
            // A target that is not a NodeKastelanRobot is left unchanged, and the camera and
            // animation steps still run.
            NodeKastelanRobot kastelan = target.GetTarget() as NodeKastelanRobot;
            if (kastelan != null)
            {
                INodeSkillable nodeSkillable = (INodeSkillable)kastelan;
                foreach (ISkill iSkill in nodeSkillable.GetSkills().GetAllSkills())
                {
                    if (iSkill.GetBehaviourTag().Has(SkillBehaviourTag.TAG.KASTELAN_PROTOCOL))
                    {
                        iSkill.GetData().cooldown = 0;
                        iSkill.GetData().nbUseInTurn = 0;
                    }
                }
            }

            AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, item.GetCenterPosition(), 2f));
            AppendStep(new StepINodeAnimateStateFactory(item, NodeConfig.TRIGGER.Interract, true));
            AppendStep(new StepWait(1f));
        }

        public void AddTargetInfo(TargetDestroyableInfo targetDestroyableInfo)
        {
            target = targetDestroyableInfo;
        }

        /// <summary>
        /// The attack type is fixed: the setter ignores its value and GetAttackType returns NONE.
        /// </summary>
        public void SetAttackType(TaskConfig.TASK_ATTACK_TYPE value)
        {
        }
        
        public TaskConfig.TASK_ATTACK_TYPE GetAttackType()
        {
            return TaskConfig.TASK_ATTACK_TYPE.NONE;
        }

        bool ITaskNodeSkillableSkillAttack.CanExecute()
        {
            return true;
        }
    }
}

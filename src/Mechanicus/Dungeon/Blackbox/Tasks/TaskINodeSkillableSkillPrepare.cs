/*
 * Preparation stage of a skill, run as the single SKILL subtask. Execute clears the node's trigger
 * events, waits a frame, marks the task prepared and records how many tactical points the skill
 * will spend. It also shows a machine-spirit tutorial when the weapon's spirit is angry. Activate
 * and Deactivate switch the noosphere subtask and the machine spirit UI on and off, and Activate
 * also sets the skill input and game contexts.
 */
using ZenveVik.Utils.YieldInstruction;
using System.Collections;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Equipments;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.GameSystems.Contexts;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Helpers;
using ZenveVik.Utils;
using Mechanicus.Dungeon.Data.Buffs;
using ZenveVik.AssetLibrary;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public abstract class TaskINodeSkillableSkillPrepare : TaskINodeSkillableSkill, ITaskSubSingle, ITaskNodeSkillablePrepare
    {

        /// <summary>
        /// Set in Execute after the one-frame wait and before any early exit, so it is true whether
        /// or not the skill has a tactical point cost.
        /// </summary>
        protected bool isPrepared;

        protected TaskINodeSkillableSkillPrepare()
        {
        }

        protected TaskINodeSkillableSkillPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        public override IEnumerator Execute()
        {
            this.AppendStep(new StepNodeCleanTriggerEvents(this.item.Get()));

            //il y'a besoin de faire des actions uniquement si la skill a été preview donc lancé, au moins 1 frame
            //une attente d'une frame au moins est donc nécessaire
            yield return new CustomWaitForNextFrame();

            this.isPrepared = true;

            SkillBehaviourTacticalPointCost bhv = skill.Get<SkillBehaviourTacticalPointCost>();
            if (bhv == null)
            {
                yield break;
            }

            // The cost is clamped to what the player has: a cost of 3 with 2 points gives 2, and a
            // negative cost gives 0.
            int nbPointsToSpend = Mathf.Clamp(bhv.GetCost(), 0, this.item.GetNodePlayer().data.tacticalPoint);

            //pour les techpriest on utilise les skills de manière moins évidente d'où la ligne suivante
            skill.GetData().nbCognitionPointSpent = nbPointsToSpend;

            // Reached only by skills with a tactical point cost, since all others left at the
            // check above.
            if (this.IsMachineSpiritFull())
            {
                yield return this.Execute(
                    new TaskTutorialPopup(
                        UITutoStoryManager.POSITION.MIDDLE,
                        AssetLibrary.Get<StoryLibrary>().tutoBattleMachineSpirit.messages,
                        SaveManager.Get().dataArk.story.tutoBattleMachineSpirit,
                        0
                        )
                    );
            }

            yield break;
        }

        /// <summary>
        /// Deactivate reverses the noosphere and machine spirit parts; the input and game contexts
        /// appended here are not changed by it.
        /// </summary>
        public virtual void Activate()
        {
            this.ChangeInputContext();

            this.ActiveNoosphere();

            this.ShowMachineSpirit();
        }

        public virtual void Deactivate()
        {
            this.DeactiveNoosphere();

            this.HideMachineSpirit();
        }

        /// <summary>
        /// True only when the skill has equipment carrying a machine spirit behaviour and its data,
        /// and that data reports IsAngry; any missing piece gives false.
        /// </summary>
        private bool IsMachineSpiritFull()
        {
            IEquipment equip = this.skill.GetEquipment();
            if (equip == null)
            {
                return false;
            }

            EquipmentBehaviourMachineSpirit equipMachineSpirit = equip.Get<EquipmentBehaviourMachineSpirit>();
            if (equipMachineSpirit == null)
            {
                return false;
            }

            EquipmentBehaviourMachineSpiritData equipMachineSpiritData = equip.GetData<EquipmentBehaviourMachineSpiritData>();
            if (equipMachineSpiritData == null)
            {
                return false;
            }

            if (equipMachineSpiritData.IsAngry() == false)
            {
                return false;
            }

            return true;
        }

        private void ShowMachineSpirit()
        {
            if (this.IsMachineSpiritFull() == false)
            {
                return;
            }

            // The show step is told whether the node holds BuffBlessedWeapons; non-buffable nodes
            // count as not blessed.
            bool isBlesseAble = false;
            INodeBuffable iNodeBuffable = this.item as INodeBuffable;
            if (iNodeBuffable != null)
            {
                if (iNodeBuffable.GetBuffs().Has<BuffBlessedWeapons>())
                {
                    isBlesseAble = true;
                }
            }

            this.AppendStep(new StepUIMachineSpiritShow(isBlesseAble));
        }

        private void HideMachineSpirit()
        {
            this.AppendStep(new StepUIMachineSpiritHide());
        }

        private void ChangeInputContext()
        {
            this.AppendStep(new StepInputContext<InputContextControlSkill>());
            
            // The game context is reset before one of the two skill contexts is appended, so the
            // new context replaces whatever was active.
            this.AppendStep(new StepGameContextReset());
            // Skills whose info display has displayUse get the skill-use context; all others,
            // including skills without that behaviour, get the plain skill-control context.
            if (this.IsUseSkill() == false)
            {
                this.AppendStep(new StepGameContext(GameContext<GameContextBattleControlSkill>.Instance));
            }
            else
            {
                this.AppendStep(new StepGameContext(GameContext<GameContextBattleControlSkillUse>.Instance));
            }
        }

        private bool IsUseSkill()
        {
            SkillBehaviourInfoDisplay display = skill.Get<SkillBehaviourInfoDisplay>();
            if (display == null)
            {
                return false;
            }

            if (display.displayUse == false)
            {
                return false;
            }

            return true;
        }

        protected void ActiveNoosphere()
        {
            // The vision subtask is configured only if it exists, while the NOOSPHERE subtask type
            // is activated in both cases. Both display flags are false unless a subclass overrides
            // the ground-tiles one.
            TaskINodeSkillableNoosphereVision taskNoosphereVision =
                BlackboxManager.GetSubTask<TaskINodeSkillableNoosphereVision>(true);
            if (taskNoosphereVision != null)
            {
                taskNoosphereVision.SetDisplayName(this.NoosphereDisplayName());
                taskNoosphereVision.SetGroundTiles(this.NoosphereDisplayGroundTiles());
            }

            BlackboxManager.Activate(TaskConfig.SUBTASK_TYPE.NOOSPHERE);
        }

        protected void DeactiveNoosphere()
        {
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.NOOSPHERE);
        }

        protected bool NoosphereDisplayName()
        {
            return false;
        }

        protected virtual bool NoosphereDisplayGroundTiles()
        {
            return false;
        }

        /// <summary>
        /// Identifies this task as the SKILL subtask for the blackbox manager.
        /// </summary>
        public TaskConfig.SUBTASK_TYPE GetSubTaskType()
        {
            return TaskConfig.SUBTASK_TYPE.SKILL;
        }
    }
}

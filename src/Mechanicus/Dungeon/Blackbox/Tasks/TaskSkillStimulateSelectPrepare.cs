/*
 * Runs the target-picking phase of a buff skill that can only land on the caster's allied
 * techpriests. Initialize gathers the active, living allies of the caster's player, keeps only
 * NodeTechpriest nodes, and reads the damage, movement-range and critical modifiers out of the
 * skill's BuffStimulate so their raw values can be shown beside the focused target. Activate
 * switches the game context, subscribes to hover, select, shoulder-button and submit input and
 * marks every candidate; Deactivate removes those same handlers and restores the selection
 * markers. The shared state is lastNodeHovered: mouse hover, shoulder-button cycling and submit
 * all read or replace it, and a valid pick starts TaskSkillStimulateSelectExecute for that node.
 */
using ZenveVik;
using ZenveVik.Engine3D;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using DG.Tweening;
using I2.Loc;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Mechanicus.Contexts;
using System.Linq;
using ZenveVik.Utils.I2Localization;
namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    using HUD;


    /// <summary>
    /// All visual feedback is queued through AppendStep rather than applied directly, so the order
    /// of the appended steps is the order the HUD changes happen.
    /// </summary>
    public class TaskSkillStimulateSelectPrepare : TaskINodeSkillableSkillPrepare, ITaskInitializable
    {
        public TaskSkillStimulateSelectPrepare()
        {
        }

        /// <summary>
        /// Passes the caster and skill to the base prepare task, which exposes them as item and
        /// skill.
        /// </summary>
        public TaskSkillStimulateSelectPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {


        }

        /// <summary>
        /// The candidate that currently has focus, or null when nothing does; both gamepad submit
        /// and the cycling methods start from it.
        /// </summary>
        INodeControllable lastNodeHovered;
        BuffStimulate buff;
        /// <summary>
        /// These three attribute fields are cached once in Initialize and read every time the
        /// three-line gain panel is rebuilt.
        /// </summary>
        AttributeDamage attrDamage;
        AttributeMovementRangeMax attrMovement;
        AttributeCritical attrCritical;

        /// <summary>
        /// Only allied techpriests end up here; OnHovered and OnSelected ignore or reject any node
        /// that is not in this list.
        /// </summary>
        List<INodeControllable> targets = new List<INodeControllable>();

        /// <summary>
        /// Adds nothing to the base flow; the real work happens in the input handlers that queue
        /// steps.
        /// </summary>
        public override IEnumerator Execute()
        {
            yield return base.Execute();

        }

        #region Activation/Deactivation


        IEnumerator ITaskInitializable.Initialize()
        {
            // The factory result is copied into a new list, so the RemoveAll that follows filters
            // this copy only.
            targets = new List<INodeControllable>(SearchINodeControllableFactory.GetAllAllyActiveAlive(item.GetPlayer()));
            targets.RemoveAll(a => !(a is NodeTechpriest));

            buff = skill.Get<SkillBehaviourTargetBuffable>().GetBuff<BuffStimulate>();
            // Each modifier is matched by type and the first matching branch skips the rest; if a
            // type appears twice, the later one overwrites the earlier.
            foreach (Data.Attributes.Attribute attribute in buff.GetModifiers())
            {
                AttributeDamage damage = attribute as AttributeDamage;
                if (damage != null)
                {
                    attrDamage = damage;
                    continue;
                }
                AttributeMovementRangeMax movement = attribute as AttributeMovementRangeMax;
                if (movement != null)
                {
                    attrMovement = movement;
                    continue;
                }
                AttributeCritical critical = attribute as AttributeCritical;
                if (critical != null)
                {
                    attrCritical = critical;
                    continue;
                }
            }

            // With no techpriest available nothing gets focus and lastNodeHovered stays null,
            // which later makes a gamepad show the no-target error and makes submit queue an error
            // step.
            if (targets.Count > 0)
            {
                lastNodeHovered = targets[0];

                // The camera jumps instantly to the first candidate so gamepad players start with
                // something focused.
                AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, lastNodeHovered.GetCenterPosition(), 0.0f, 20f, InputInterpreterGamepadCamera.ResetVirtualPosition).SetInstant());
                AppendStep(new StepHUDINodeSelect(lastNodeHovered));
                // The panel shows the buff's raw damage, critical and movement values as three
                // lines in the same colour.
                AppendStep(new StepHUDINodeTextInfoShow(lastNodeHovered, -1).SetLine1(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Damage, new object[] { attrDamage.GetRawValue() }), ColorConstant.upData).SetLine2(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Critical, new object[] { attrCritical.GetRawValue() }), ColorConstant.upData).SetLine3(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Movement, new object[] { attrMovement.GetRawValue() }), ColorConstant.upData));
                AppendStep(new StepUIErrorMessageHide());
            }

            yield break;
        }

        public override void Activate()
        {
            base.Activate();

            // The battle context is pushed on the SUB1 slot; Deactivate resets that same slot to
            // GameContextNone.
            AppendStep(new StepGameContext(GameContext<GameContextBattleSkillStimulateSelectPrepare>.Instance, GameContextSystem.INDEX.SUB1));

            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;

            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnHovered += OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnSelected += OnSelected;

            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown += OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit += OnSubmit;

            // Interact subtasks are turned off while a target is being picked.
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
            // The caster's own selection marker is cleared here and put back at the end of
            // Deactivate.
            AppendStep(new StepHUDINodeUnSelect(item));
            ShowUi();

            // Called once by hand so the HUD matches whichever controller is already in use, not
            // just after a later switch.
            OnControllerTypeChange(ControllerManager.GetControllerType());
        }

        public override void Deactivate()
        {
            base.Deactivate();

            AppendStep(new StepGameContext(GameContext<GameContextNone>.Instance, GameContextSystem.INDEX.SUB1));

            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;

            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnHovered -= OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnSelected -= OnSelected;

            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown -= OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit -= OnSubmit;

            // The last candidate gets its info panel hidden and a plain select marker back,
            // matching what HideUi gives the rest.
            if (lastNodeHovered != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(lastNodeHovered));
                AppendStep(new StepHUDINodeSelect(lastNodeHovered));
            }
            HideUi();
            AppendStep(new StepHUDINodeSelect(item));
        }

        /// <summary>
        /// Switching away from a gamepad strips the aim, hover, select and info markers from the
        /// focused node but keeps lastNodeHovered, so switching back can still submit that node.
        /// </summary>
        private void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            if (type != ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                if (lastNodeHovered != null)
                {
                    AppendStep(new StepHUDINodeUnAimTarget(item));
                    AppendStep(new StepHUDINodeUnHover(lastNodeHovered));
                    AppendStep(new StepHUDINodeUnSelect(lastNodeHovered));
                    AppendStep(new StepHUDINodeUnAimTarget(lastNodeHovered));
                    AppendStep(new StepHUDINodeTextInfoForceHide(lastNodeHovered));
                }
                AppendStep(new StepUIErrorMessageHide());
            }
            else
            {
                // On a gamepad with nothing focused, the no-target error is shown so the player
                // knows submit will fail.
                if ((type == ControllerManager.CONTROLLER_TYPE.GAMEPAD) && (lastNodeHovered == null))
                {
                    AppendStep(new StepUIErrorMessageShow(ScriptLocalization.UI.ErrorNoAvailableTarget, -1));
                }
            }
        }

        /// <summary>
        /// Gamepad confirm goes through the same path as a click, using the focused node as the
        /// chosen target.
        /// </summary>
        private void OnSubmit()
        {
            if (lastNodeHovered == null)
            {
                AddStepError();

                return;
            }

            OnSelected(lastNodeHovered);
        }

        /// <summary>
        /// Left shoulder steps backward and right shoulder steps forward through the candidates;
        /// any other button is ignored.
        /// </summary>
        private void OnDown(ControllerManager.CONTROLLER_MAPPING mapping)
        {
            switch (mapping)
            {
                case ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1:
                    {
                        PrevTarget();
                        break;
                    }
                case ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1:
                    {
                        NextTarget();
                        break;
                    }
            }
        }

        private void PrevTarget()
        {
            // With zero or one candidate there is nothing to cycle to, so focus stays where it is.
            if (targets.Count <= 1)
            {
                return;
            }

            // If lastNodeHovered is null or not in the list, the loop never matches and index
            // stays 0, so the first candidate gets focus.
            int index = 0;
            for (int a = 0; a < targets.Count; ++a)
            {
                INodeControllable target = targets[a];
                if (target == lastNodeHovered)
                {
                    index = a - 1;
                    break;
                }
            }

            // Wraps around: with three targets and focus on index 0, index becomes -1 and is reset
            // to 2.
            if (index < 0)
            {
                index = targets.Count - 1;
            }

            // The old node's markers are cleared before lastNodeHovered is replaced, because the
            // steps need the old reference.
            if (lastNodeHovered != null)
            {
                AppendStep(new StepHUDINodeUnAimTarget(item));
                AppendStep(new StepHUDINodeUnHover(lastNodeHovered));
                AppendStep(new StepHUDINodeUnSelect(lastNodeHovered));
                AppendStep(new StepHUDINodeUnAimTarget(lastNodeHovered));
                AppendStep(new StepHUDINodeTextInfoForceHide(lastNodeHovered));
            }
            lastNodeHovered = targets[index];


            AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, lastNodeHovered.GetCenterPosition(), 0.0f, 20f, InputInterpreterGamepadCamera.ResetVirtualPosition).SetInstant());

            AppendStep(new StepHUDINodeSelect(lastNodeHovered));
            AppendStep(new StepHUDINodeTextInfoShow(lastNodeHovered, -1).SetLine1(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Damage, new object[] { attrDamage.GetRawValue() }), ColorConstant.upData).SetLine2(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Critical, new object[] { attrCritical.GetRawValue() }), ColorConstant.upData).SetLine3(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Movement, new object[] { attrMovement.GetRawValue() }), ColorConstant.upData));
            AppendStep(new StepUIErrorMessageHide());
        }

        /// <summary>
        /// The base returns false; subclasses can override it.
        /// </summary>
        protected virtual bool ChainOnTheMainTarget()
        {
            return false;
        }

        private void NextTarget()
        {
            if (targets.Count <= 1)
            {
                return;
            }

            int index = 0;
            for (int a = 0; a < targets.Count; ++a)
            {
                INodeControllable target = targets[a];
                if (target == lastNodeHovered)
                {
                    index = a + 1;
                    break;
                }
            }

            // Wraps around: with three targets and focus on index 2, index becomes 3 and is reset
            // to 0.
            if (index >= targets.Count)
            {
                index = 0;
            }

            if (lastNodeHovered != null)
            {
                AppendStep(new StepHUDINodeUnAimTarget(item));
                AppendStep(new StepHUDINodeUnHover(lastNodeHovered));
                AppendStep(new StepHUDINodeUnSelect(lastNodeHovered));
                AppendStep(new StepHUDINodeUnAimTarget(lastNodeHovered));
                AppendStep(new StepHUDINodeTextInfoForceHide(lastNodeHovered));
            }
            lastNodeHovered = targets[index];


            AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, lastNodeHovered.GetCenterPosition(), 0.0f, 20f, InputInterpreterGamepadCamera.ResetVirtualPosition).SetInstant());

            AppendStep(new StepHUDINodeSelect(lastNodeHovered));
            AppendStep(new StepHUDINodeTextInfoShow(lastNodeHovered, -1).SetLine1(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Damage, new object[] { attrDamage.GetRawValue() }), ColorConstant.upData).SetLine2(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Critical, new object[] { attrCritical.GetRawValue() }), ColorConstant.upData).SetLine3(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Movement, new object[] { attrMovement.GetRawValue() }), ColorConstant.upData));
            AppendStep(new StepUIErrorMessageHide());
        }

        private void OnHovered(INodeControllable node)
        {
            // The previous node's panel and select marker are cleared on every hover event, even
            // when the new node is then rejected.
            if (lastNodeHovered != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(lastNodeHovered));
                AppendStep(new StepHUDINodeUnSelect(lastNodeHovered));
            }

            if (node == null)
            {
                lastNodeHovered = null;
                return;
            }

            // A node outside the candidate list leaves lastNodeHovered unchanged, even though its
            // markers were just cleared above.
            if (!targets.Contains(node))
            {
                return;
            }

            lastNodeHovered = node;

            AppendStep(new StepHUDINodeSelect(lastNodeHovered));
            AppendStep(new StepHUDINodeTextInfoShow(lastNodeHovered, -1).SetLine1(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Damage, new object[] { attrDamage.GetRawValue() }), ColorConstant.upData).SetLine2(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Critical, new object[] { attrCritical.GetRawValue() }), ColorConstant.upData).SetLine3(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Gain_Movement, new object[] { attrMovement.GetRawValue() }), ColorConstant.upData));
        }


        private void OnSelected(INodeControllable node)
        {
            // A node that is not an allied techpriest candidate only queues an error step and the
            // task keeps waiting for input.
            if (!targets.Contains(node))
            {
                AddStepError();
                return;
            }
            SoundLibrary.attached.SafePlayOneShotAttached(skill.GetRefSkill().GetUseSound());

            // The execute task gets the same caster and skill plus the chosen node and runs as a
            // blackbox routine.
            StartBlackboxRoutine(Execute(new TaskSkillStimulateSelectExecute(item, skill, node)));
        }

        private void ShowUi()
        {
            // Every candidate gets the servoskull-style marker for as long as the task is active.
            foreach (INodeControllable target in targets)
            {
                AppendStep(new StepHUDINodeSelectServoskull(target));
            }
        }

        private void HideUi()
        {
            // Each candidate swaps the servoskull marker for an ordinary select marker when
            // picking ends.
            foreach (INodeControllable target in targets)
            {
                AppendStep(new StepHUDINodeUnSelectServoskull(target));
                AppendStep(new StepHUDINodeSelect(target));
            }
        }

        #endregion
    }
}

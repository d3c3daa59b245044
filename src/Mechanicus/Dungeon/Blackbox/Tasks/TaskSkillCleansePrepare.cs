/*
 * Runs the targeting phase of the cleanse skill. Initialize collects the nodes the skill can
 * validly target and preselects the one nearest the camera. Activate switches the battle game
 * context, subscribes to controller-type, gamepad, hover and selection input, and marks every
 * target; Deactivate undoes each of these. With a gamepad the shoulder buttons cycle
 * selectedTarget through the targets list, and pointer hover highlights only nodes from that same
 * list. Picking a listed node plays the skill sound and runs TaskSkillCleanseExecute on it, so
 * Activate and Deactivate must stay paired or handlers remain attached to the input events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenveVik.Engine3D;
using ZenveVik.GameSystems;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using Mechanicus.Contexts;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskSkillCleansePrepare : TaskINodeSkillableSkillPrepare, ITaskInitializable
    {
        /// <summary>
        /// Node highlighted by pointer hover, kept apart from selectedTarget because the two can
        /// sit on different nodes and Deactivate clears both.
        /// </summary>
        private INodeBuffable lastNodeHovered;
        /// <summary>
        /// Valid targets rebuilt by Initialize; its order is the order the shoulder buttons cycle
        /// through, and hover and selection reject any node not in it.
        /// </summary>
        private List<INodeBuffable> targets = new List<INodeBuffable>();
        /// <summary>
        /// Gamepad cursor over targets; it stays null when the list is empty, which makes OnDown
        /// ignore the shoulder buttons.
        /// </summary>
        private INodeBuffable selectedTarget;

        public TaskSkillCleansePrepare()
        {
        }

        public TaskSkillCleansePrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        public override IEnumerator Execute()
        {
            yield return base.Execute();
        }

        /// <summary>
        /// Rebuilds targets on every call and preselects the target whose center is nearest the
        /// camera container, e.g. targets at distances 12 and 7 give the one at 7; an empty list
        /// leaves selectedTarget null.
        /// </summary>
        IEnumerator ITaskInitializable.Initialize()
        {
            targets = new List<INodeBuffable>();
            foreach (var target in SearchINodeBuffableFactory.GetAllActive(item.GetNodePlayer()))
            {
                if (skill.GetInfo().CanTarget(target) == SkillConfig.TARGET_STATUS.VALID)
                {
                    targets.Add(target);
                }
            }

            selectedTarget = null;
            INodeBuffable nodeClosest = null;
            // Starting at Single.MaxValue makes the first target checked the closest so far.
            float distance = Single.MaxValue;
            foreach (INodeBuffable target in targets)
            {
                var distanceTarget =
                    Vector3.Distance(target.GetCenterPosition(), BattleManager.engine3D.containerCamera.transform.position);
                if (distanceTarget < distance)
                {
                    distance = distanceTarget;
                    nodeClosest = target;
                }
            }

            if (nodeClosest != null)
            {
                selectedTarget = nodeClosest;
            }

            yield break;
        }

        public override void Activate()
        {
            base.Activate();

            // The skill context goes on the SUB1 index, the same index Deactivate resets to
            // GameContextNone.
            AppendStep(new StepGameContext(GameContext<GameContextBattleSkillCleanse>.Instance, GameContextSystem.INDEX.SUB1));
            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
            // Called once directly so the gamepad cursor or the no-target error appears at once
            // rather than only after the next controller switch.
            OnControllerTypeChange(ControllerManager.GetControllerType());
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown += OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnHovered += OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnSelected += OnSelected;

            // The interact subtask is turned off and the caster's HUD selection removed while
            // targeting; Deactivate reselects the caster afterwards.
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
            AppendStep(new StepHUDINodeUnSelect(item));
            // Marks whatever targets holds at this moment, so the list should already be filled.
            ShowUi();
        }

        public override void Deactivate()
        {
            base.Deactivate();

            AppendStep(new StepGameContext(GameContext<GameContextNone>.Instance, GameContextSystem.INDEX.SUB1));

            // Each handler added in Activate is removed here, otherwise the events would keep
            // calling into this task after targeting ends.
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown -= OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnHovered -= OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnSelected -= OnSelected;

            // Hover and gamepad highlights are hidden separately since they can be on different
            // nodes.
            if (lastNodeHovered != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(lastNodeHovered));
                AppendStep(new StepHUDINodeUnSelect(lastNodeHovered));
            }

            if (selectedTarget != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
                AppendStep(new StepHUDINodeUnSelect(selectedTarget));
            }

            HideUi();

            AppendStep(new StepHUDINodeSelect(item));
        }

        /// <summary>
        /// Leaving gamepad mode hides the cursor highlight and any error message but keeps
        /// selectedTarget, so switching back restores it. In gamepad mode the camera centres on the
        /// selection, or an error shows when there is none.
        /// </summary>
        private void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            if (type != ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                if (selectedTarget != null)
                {
                    AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
                    AppendStep(new StepHUDINodeUnSelect(selectedTarget));
                }

                AppendStep(new StepUIErrorMessageHide());
                return;
            }

            if (type != ControllerManager.CONTROLLER_TYPE.GAMEPAD) return;
            ShowTarget(selectedTarget, true);
            if (selectedTarget == null)
            {
                AppendStep(new StepUIErrorMessageShow(I2.Loc.ScriptLocalization.UI.ErrorNoAvailableTarget, -1f));
            }
        }

        /// <summary>
        /// Only the two shoulder buttons act here; with no preselected target there is nothing to
        /// cycle from, so all input is ignored.
        /// </summary>
        private void OnDown(ControllerManager.CONTROLLER_MAPPING mapping)
        {
            if (selectedTarget == null)
            {
                return;
            }

            switch (mapping)
            {
                case ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1:
                    PrevTarget();
                    break;
                case ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1:
                    NextTarget();
                    break;
            }
        }

        /// <summary>
        /// Steps backwards with wraparound: with three targets and the first selected, index
        /// becomes -1 and wraps to 2. A selection not found in the list leaves index at 0, and
        /// lists of zero or one entry have nothing to cycle to.
        /// </summary>
        private void PrevTarget()
        {
            if (targets.Count <= 1)
            {
                return;
            }
            int index = 0;
            for (int i = 0; i < targets.Count; i++)
            {
                var target = targets[i];
                if (target == selectedTarget)
                {
                    index = i - 1;
                    break;
                }
            }

            if (index < 0)
            {
                index = targets.Count - 1;
            }

            // The old selection's highlight is hidden before the new one is shown so only one
            // stays lit.
            if (selectedTarget != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
                AppendStep(new StepHUDINodeUnSelect(selectedTarget));
            }

            selectedTarget = targets[index];
            ShowTarget(targets[index], true);
        }

        /// <summary>
        /// Forward counterpart of PrevTarget: with three targets and the last selected, index
        /// becomes 3 and wraps to 0; a selection missing from the list also lands on 0.
        /// </summary>
        private void NextTarget()
        {
            if (targets.Count <= 1)
            {
                return;
            }
            int index = 0;
            for (int i = 0; i < targets.Count; i++)
            {
                var target = targets[i];
                if (target == selectedTarget)
                {
                    index = i + 1;
                    break;
                }
            }

            if (index >= targets.Count)
            {
                index = 0;
            }

            if (selectedTarget != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
                AppendStep(new StepHUDINodeUnSelect(selectedTarget));
            }

            selectedTarget = targets[index];
            ShowTarget(targets[index], true);
        }


        /// <summary>
        /// The previous hover highlight is cleared first. A null node forgets it, while a node that
        /// is not buffable or not in targets leaves lastNodeHovered on the old node with its
        /// highlight already hidden.
        /// </summary>
        private void OnHovered(INodeControllable node)
        {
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
            var nodeBuffable = node as INodeBuffable;
            if (nodeBuffable == null)
            {
                return;
            }

            if (!targets.Contains(nodeBuffable))
            {
                return;
            }

            lastNodeHovered = nodeBuffable;
            ShowTarget(lastNodeHovered);
        }

        /// <summary>
        /// Only the gamepad paths pass center, which snaps the camera instantly onto the node;
        /// hover leaves the camera where it is. Every call appends the select step and the cleanse
        /// label for the node.
        /// </summary>
        private void ShowTarget(INodeBuffable nodeBuffable, bool center = false)
        {
            if (nodeBuffable == null)
            {
                return;
            }

            if (center)
            {
                AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera,
                    nodeBuffable.GetCenterPosition(), 0, 20, InputInterpreterGamepadCamera.ResetVirtualPosition).SetInstant());
            }

            AppendStep(new StepHUDINodeSelect(nodeBuffable));
            AppendStep(new StepHUDINodeTextInfoShow(nodeBuffable, -1f).SetLine1(
                I2LocalizationManager.Format(I2.Loc.ScriptLocalization.Update1.Effects_HUD_Cleanse_Target, new object[0]),
                Mechanicus.Data.Constants.ColorConstant.upData));
        }

        /// <summary>
        /// Non-buffable nodes are ignored silently, but a buffable node outside targets gets an
        /// error step; a valid pick plays the skill's use sound and starts TaskSkillCleanseExecute
        /// as a blackbox routine.
        /// </summary>
        private void OnSelected(INodeControllable node)
        {
            var target = node as INodeBuffable;
            if (target == null)
            {
                return;
            }

            if (!targets.Contains(target))
            {
                AddStepError();
                return;
            }

            SoundLibrary.attached.SafePlayOneShotAttached(SkillSoundExtension.GetUseSound(skill.GetRefSkill()));
            StartBlackboxRoutine(Execute(new TaskSkillCleanseExecute(this.item, skill, target)));
        }

        /// <summary>
        /// Marks every valid target with the servoskull highlight for the whole targeting phase.
        /// </summary>
        void ShowUi()
        {
            foreach (var target in targets)
            {
                AppendStep(new StepHUDINodeSelectServoskull(target));
            }
        }

        /// <summary>
        /// Removes both the servoskull marker and any plain selection from every target.
        /// </summary>
        void HideUi()
        {
            foreach (var target in targets)
            {
                AppendStep(new StepHUDINodeUnSelectServoskull(target));
                AppendStep(new StepHUDINodeUnSelect(target));
            }
        }
    }
}

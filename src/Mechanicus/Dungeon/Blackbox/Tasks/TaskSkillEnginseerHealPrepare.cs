/*
 * Lets the player choose one friendly unit to heal with the Enginseer skill, then hands off to
 * TaskSkillEnginseerHealExecute. Initialize builds the target list from active, alive units of the
 * item's player that are not at maximum health, and preselects the one nearest the camera.
 * Activate switches the SUB1 game context, subscribes to controller-type, gamepad and hover/select
 * events, and marks every candidate. Deactivate removes those subscriptions and markers and
 * reselects the acting unit. Mouse users pick by hovering and selecting, while gamepad users cycle
 * selectedTarget with the shoulder buttons, and both paths show the same repair text built from
 * healValue.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Mechanicus.Contexts;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.UI;
using UnityEngine;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskSkillEnginseerHealPrepare : TaskINodeSkillableSkillPrepare, ITaskInitializable
    {
        /// <summary>
        /// Node currently highlighted by mouse hover. Its highlight is removed on the next hover or
        /// on Deactivate, and the field is reset only when the hovered node is null.
        /// </summary>
        private INodeDestroyable lastNodeHovered = null;
        /// <summary>
        /// Gamepad cursor: the target the shoulder buttons move from, and the value that gates
        /// OnDown. It is null when no healable unit was found.
        /// </summary>
        private INodeDestroyable selectedTarget = null;
        /// <summary>
        /// Amount passed to the execute task and shown in the repair line of each target's info
        /// text. It is set to 3 in Initialize.
        /// </summary>
        private int healValue;

        /// <summary>
        /// Healable candidates in the order the search returned them. This order drives
        /// shoulder-button cycling, and membership in the list decides whether hover and select
        /// accept a node.
        /// </summary>
        private List<INodeDestroyable> targets = new List<INodeDestroyable>();

        public TaskSkillEnginseerHealPrepare()
        {
        }

        public TaskSkillEnginseerHealPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        public override IEnumerator Execute()
        {
            yield return base.Execute();
        }

        IEnumerator ITaskInitializable.Initialize()
        {
            // Builds a fresh list, so entries from an earlier call are dropped.
            targets = new List<INodeDestroyable>();
            foreach (INodeDestroyable iNodeDestroyable in SearchINodeDestroyableFactory.GetAllActiveAlive(item.GetPlayer()))
            {
                // Units already at full health are skipped, so they can never be hovered, selected
                // or cycled to.
                if (SearchINodeDestroyableConstraints.HasMaxHpHealth(iNodeDestroyable))
                {
                    continue;
                }

                targets.Add(iNodeDestroyable);
            }

            healValue = 3;
            
            // Preselects the candidate closest to the camera by straight-line distance. Ties keep
            // the earlier unit because only a strictly smaller distance replaces it. With an empty
            // list selectedTarget stays null, which later shows the no-target error on gamepad.
            selectedTarget = null;
            {
                INodeDestroyable ins = null;
                float md = float.MaxValue;
                foreach (INodeDestroyable iNodeDestroyable in targets)
                {
                    float d = Vector3.Distance(iNodeDestroyable.GetCenterPosition(), BattleManager.engine3D.containerCamera.transform.position);

                    if (d < md)
                    {
                        md = d;
                        ins = iNodeDestroyable;
                    }
                }

                if (ins != null)
                {
                    selectedTarget = ins;
                }
            }

            yield break;
        }

        public override void Activate()
        {
            base.Activate();

            // The SUB1 context set here is reset to GameContextNone in Deactivate.
            AppendStep(new StepGameContext(GameContext<GameContextBattleSkillCleanse>.Instance, GameContextSystem.INDEX.SUB1));
            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
            // Invoking the handler once right after subscribing makes the gamepad highlight or the
            // no-target error appear immediately, not only after the next controller switch.
            OnControllerTypeChange(ControllerManager.GetControllerType());

            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown += OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnHovered += OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnSelected += OnSelected;
            // Interaction subtasks are turned off while choosing a target. The acting unit's own
            // HUD selection is dropped here and restored at the end of Deactivate.
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
            AppendStep(new StepHUDINodeUnSelect(item));
            ShowUi();
        }

        public override void Deactivate()
        {
            base.Deactivate();
            AppendStep(new StepGameContext(GameContext<GameContextNone>.Instance, GameContextSystem.INDEX.SUB1));
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown -= OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnHovered -= OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeControllable>().OnSelected -= OnSelected;
            // Hover and gamepad highlights are cleared separately because they can sit on
            // different nodes.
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
            else
            {
                // The no-target error is shown only when selectedTarget is null, so that is the
                // case that needs hiding.
                AppendStep(new StepUIErrorMessageHide());
            }

            HideUi();
            AppendStep(new StepHUDINodeSelect(item));
        }

        /// <summary>
        /// Leaving gamepad removes the gamepad highlight and the error message. Switching to
        /// gamepad snaps the camera onto selectedTarget, or shows the no-target error when there is
        /// none.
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
            }
            else
            {
                if (type == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
                {
                    ShowTarget(selectedTarget, true);
                    if (selectedTarget == null)
                    {
                        AppendStep(new StepUIErrorMessageShow(I2.Loc.ScriptLocalization.UI.ErrorNoAvailableTarget, -1f));
                    }
                }
            }
        }

        /// <summary>
        /// Shoulder buttons cycle targets. Input is ignored while nothing is selected, which also
        /// covers an empty target list.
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

        /// <summary>
        /// Steps back through targets with wrap-around. For example, with 3 targets and the
        /// selection at index 0, prevIndex becomes -1 and wraps to 2. With one target there is
        /// nowhere to move, so it returns early. If selectedTarget is not in the list, prevIndex
        /// stays 0.
        /// </summary>
        private void PrevTarget()
        {
            if (targets.Count <= 1)
            {
                return;
            }

            var prevIndex = 0;
            for (var i = 0; i < targets.Count; i++)
            {
                var node = targets[i];
                if (node == selectedTarget)
                {
                    prevIndex = i - 1;
                    break;
                }
            }

            if (prevIndex < 0)
            {
                prevIndex = targets.Count - 1;
            }

            // The old highlight is cleared before the field changes, because the clearing steps
            // need the old node.
            if (selectedTarget != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
                AppendStep(new StepHUDINodeUnSelect(selectedTarget));
            }

            selectedTarget = targets[prevIndex];
            ShowTarget(targets[prevIndex], true);
        }

        /// <summary>
        /// Forward counterpart of PrevTarget. For example, with 3 targets and the selection at
        /// index 2, nextIndex becomes 3 and wraps to 0. A selection missing from the list also
        /// lands on index 0.
        /// </summary>
        private void NextTarget()
        {
            if (targets.Count <= 1)
            {
                return;
            }

            var nextIndex = 0;
            for (var i = 0; i < targets.Count; i++)
            {
                var node = targets[i];
                if (node == selectedTarget)
                {
                    nextIndex = i + 1;
                    break;
                }
            }

            if (nextIndex >= targets.Count)
            {
                nextIndex = 0;
            }

            if (selectedTarget != null)
            {
                AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
                AppendStep(new StepHUDINodeUnSelect(selectedTarget));
            }

            selectedTarget = targets[nextIndex];
            ShowTarget(targets[nextIndex], true);
        }

        /// <summary>
        /// The previous hover highlight is cleared first, even when the new node turns out not to
        /// be a valid target.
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

            // Non-destroyable nodes and nodes outside targets get no highlight, and
            // lastNodeHovered is left unchanged.
            if (!(node is INodeDestroyable destroyable))
            {
                return;
            }

            if (!targets.Contains(destroyable))
            {
                return;
            }

            lastNodeHovered = destroyable;

            ShowTarget(lastNodeHovered);
        }

        /// <summary>
        /// The gamepad paths pass center as true so the camera snaps instantly onto the node. Hover
        /// passes false, so the camera stays put under the mouse. The node is then selected, and
        /// its info text shows the repair amount formatted from healValue.
        /// </summary>
        private void ShowTarget(INodeDestroyable nodeDestroyable, bool center = false)
        {
            if (nodeDestroyable == null)
            {
                return;
            }

            if (center)
            {
                var camera = BattleManager.engine3D.containerCamera;
                var position = nodeDestroyable.GetCenterPosition();
                AppendStep(new StepCameraCenter(camera, position, 0f, 20f, InputInterpreterGamepadCamera.ResetVirtualPosition)
                    .SetInstant());
            }

            AppendStep(new StepHUDINodeSelect(nodeDestroyable));

            AppendStep(new StepHUDINodeTextInfoShow(nodeDestroyable, -1f)
                .SetLineDamage(string.Format(I2.Loc.ScriptLocalization.HUD.RepairValue, healValue),
                    Mechanicus.Data.Constants.DamageConstant.DAMAGE_TYPE.HEALTH));
        }

        /// <summary>
        /// Confirms a pick. Non-destroyable nodes are ignored, nodes outside targets produce an
        /// error step, and a valid pick plays the skill's use sound and runs
        /// TaskSkillEnginseerHealExecute with that target and healValue.
        /// </summary>
        private void OnSelected(INodeControllable node)
        {
            if (!(node is INodeDestroyable target))
            {
                return;
            }

            if (!targets.Contains(target))
            {
                AddStepError();
                return;
            }

            SoundLibrary.attached.SafePlayOneShotAttached(skill.GetRefSkill().GetUseSound());

            StartBlackboxRoutine(Execute(new TaskSkillEnginseerHealExecute(item, skill, target, healValue)));
        }

        /// <summary>
        /// Puts the servoskull marker on each candidate. HideUi removes these markers and any
        /// selection on the same nodes.
        /// </summary>
        private void ShowUi()
        {
            foreach (INodeDestroyable target in targets)
            {
                AppendStep(new StepHUDINodeSelectServoskull(target));
            }
        }

        private void HideUi()
        {
            foreach (INodeDestroyable target in targets)
            {
                AppendStep(new StepHUDINodeUnSelectServoskull(target));
                AppendStep(new StepHUDINodeUnSelect(target));
            }
        }
    }
}

/*
 * Runs the targeting phase of a skill that has nearby troops fire on one enemy. On initialization
 * it collects every active, living enemy and the allied troops found by the skill's range search,
 * highlights those troops and the searched grid, and picks the enemy nearest the camera as the
 * target. While active it listens for controller-type changes, gamepad shoulder buttons, hovering
 * and selection, and keeps a preview in which each able troop aims at the current target and the
 * summed damage range is shown. Selecting the current target, when at least one troop can hit it,
 * runs TaskSkillCommandFireExecute. Deactivate unsubscribes the handlers and queues steps that
 * undo the highlights.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZenveVik.Engine3D;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using ZenveVik.Utils;
using DG.Tweening;
using Mechanicus.Contexts;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskSkillCommandFirePrepare : TaskINodeSkillableSkillPrepare, ITaskInitializable
    {
        /// <summary>
        /// Enemy being previewed, or null when none is chosen. Hovering can set it to an object
        /// that is not in targets.
        /// </summary>
        private INodeDestroyable currentTarget;
        /// <summary>
        /// Troops returned by the range search, filled in Initialize. A troop whose attackSkill is
        /// null is kept here but is skipped by the preview and by the select highlights.
        /// </summary>
        private List<TroopData> troopsInRange = new List<TroopData>();
        private TargetDestroyableSearch searchTroops;
        /// <summary>
        /// Number of troops that had a valid best base attack on currentTarget in the last preview.
        /// OnSelected needs it above zero, and it is reset to zero whenever the target changes.
        /// </summary>
        private int attackNb;

        /// <summary>
        /// Every active, living enemy of the caster's player, in the order the factory returns
        /// them. This order sets the shoulder-button cycling order.
        /// </summary>
        private List<INodeDestroyable> targets = new List<INodeDestroyable>();

        #region Constructors

        public TaskSkillCommandFirePrepare()
        {
        }

        public TaskSkillCommandFirePrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        #endregion Constructors

        #region Methods

        public override IEnumerator Execute()
        {
            yield return base.Execute();
        }

        IEnumerator ITaskInitializable.Initialize()
        {
            targets = new List<INodeDestroyable>();
            foreach (var nodeDestroyableEnemy in SearchINodeDestroyableFactory.GetAllEnemyActiveAlive(item.GetPlayer()))
            {
                targets.Add(nodeDestroyableEnemy);
            }

            // The range search uses the skill's default target info. ShowUi and HideUi later draw
            // and clear its nodes.
            searchTroops = new TargetDestroyableSearch(item, skill.Get<SkillBehaviourTarget>().GetDefaultInfo());
            searchTroops.SearchTarget();

            foreach (var locTarget in searchTroops.GetTargets())
            {
                // Only troops are kept. Any other kind of result found by the search is ignored.
                if (locTarget.GetTarget().IsTroop() == false)
                {
                    continue;
                }

                var troopData = new TroopData();
                troopData.troop = locTarget.GetTarget() as INodeControllable;
                troopData.attackSkill = troopData.troop.GetFirstSkillBaseAttack();
                troopsInRange.Add(troopData);
            }

            ShowUi();

            // Picks the enemy closest to the camera position. The strict comparison means a tie
            // keeps the earlier entry. With no enemies, currentTarget stays null and nothing is
            // shown.
            currentTarget = null;
            INodeDestroyable closest = null;
            var closestDistance = float.MaxValue;
            foreach (var nodeDestroyable in targets)
            {
                var dist = Vector3.Distance(nodeDestroyable.GetCenterPosition(), BattleManager.engine3D.containerCamera.transform.position);
                if (dist < closestDistance)
                {
                    closestDistance = dist;
                    closest = nodeDestroyable;
                }
            }

            if (closest != null)
            {
                currentTarget = closest;
                ShowTarget(currentTarget, true);
            }

            yield break;
        }

        public override void Activate()
        {
            base.Activate();

            // Switches the SUB1 game-context layer for the duration of targeting. Deactivate puts
            // GameContextNone back on the same layer.
            AppendStep(new StepGameContext(GameContext<GameContextBattleSkillCommandFire>.Instance, GameContextSystem.INDEX.SUB1));

            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
            // Called once straight away so the current controller type is applied without waiting
            // for a change event.
            OnControllerTypeChange(ControllerManager.GetControllerType());

            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown += OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnHovered += OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnSelected += OnSelected;

            // Turns off INTERACT subtasks while this targeting task is active.
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
        }

        public override void Deactivate()
        {
            base.Deactivate();

            AppendStep(new StepGameContext(GameContext<GameContextNone>.Instance, GameContextSystem.INDEX.SUB1));

            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;

            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown -= OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnHovered -= OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnSelected -= OnSelected;

            foreach (var troopData in troopsInRange)
            {
                AppendStep(new StepHUDINodeUnSelect(troopData.troop));
            }

            HideUi();
        }

        private void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            // On a non-gamepad controller, the current target's info panel and selection are
            // hidden, along with any error message. currentTarget itself is kept, so switching
            // back to a gamepad shows it again.
            if (type != ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                if (currentTarget != null)
                {
                    AppendStep(new StepHUDINodeTextInfoForceHide(currentTarget));
                    AppendStep(new StepHUDINodeUnSelect(currentTarget));
                }

                AppendStep(new StepUIErrorMessageHide());
            }
            else if (type == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                ShowTarget(currentTarget, true);
                // With a gamepad and no target there is nothing to cycle from, so the
                // no-available-target error is shown.
                if (currentTarget == null) AppendStep(new StepUIErrorMessageShow(I2.Loc.ScriptLocalization.UI.ErrorNoAvailableTarget));
            }
        }

        private void OnDown(ControllerManager.CONTROLLER_MAPPING mapping)
        {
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
        /// Steps backward through targets and wraps around. With 3 targets and the current one at
        /// index 0, index becomes -1 and wraps to 2. If currentTarget is not in the list, index
        /// stays 0 and the first enemy is chosen.
        /// </summary>
        private void PrevTarget()
        {
            if (targets.Count <= 1)
            {
                return;
            }

            var index = 0;
            for (var i = 0; i < targets.Count; i++)
            {
                var nodeDestroyable = targets[i];
                if (nodeDestroyable == currentTarget)
                {
                    index = i - 1;
                    break;
                }
            }

            if (index < 0)
            {
                index = targets.Count - 1;
            }

            // The old target's aim and hover visuals are cleared before the new target is shown.
            if (currentTarget != null)
            {
                HideTargetingUi();
                attackNb = 0;
            }

            currentTarget = targets[index];
            ShowTarget(targets[index], true);
        }

        /// <summary>
        /// Steps forward through targets and wraps around. With 3 targets and the current one at
        /// index 2, index becomes 3 and wraps to 0. If currentTarget is not found, the first enemy
        /// is chosen.
        /// </summary>
        private void NextTarget()
        {
            if (targets.Count <= 1)
            {
                return;
            }

            var index = 0;
            for (var i = 0; i < targets.Count; i++)
            {
                var nodeDestroyable = targets[i];
                if (nodeDestroyable == currentTarget)
                {
                    index = i + 1;
                    break;
                }
            }

            if (index >= targets.Count)
            {
                index = 0;
            }

            if (currentTarget != null)
            {
                HideTargetingUi();
                attackNb = 0;
            }

            currentTarget = targets[index];
            ShowTarget(targets[index], true);
        }

        private void OnHovered(INodeDestroyable obj)
        {
            // Moving the pointer off the current target, or onto nothing, drops the target and its
            // preview.
            if (currentTarget != null && obj != currentTarget)
            {
                HideTargetingUi();
                currentTarget = null;
                attackNb = 0;
            }

            // Hovering a Mechanicus unit selects nothing, so allies can never become the target.
            if (obj != null && obj.IsMechanicus())
            {
                return;
            }

            // A hovered non-Mechanicus object becomes the target without moving the camera, unlike
            // gamepad cycling.
            if (obj != null && currentTarget == null)
            {
                currentTarget = obj;
                ShowTarget(currentTarget);
            }
        }

        private void ShowTarget(INodeDestroyable nodeDestroyable, bool center = false)
        {
            if (nodeDestroyable == null)
            {
                return;
            }

            // When center is true, the camera is snapped instantly onto the target and the gamepad
            // camera's virtual position is reset.
            if (center)
            {
                AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, nodeDestroyable.GetCenterPosition(), 0, 20f,
                    InputInterpreterGamepadCamera.ResetVirtualPosition
                ).SetInstant());
            }

            ShowAttackingPreview();
        }

        private void OnSelected(INodeDestroyable obj)
        {

            // Fires only on the object already being previewed, and only if at least one troop
            // could attack it. Any other click queues an error step.
            if (obj != currentTarget || attackNb <= 0)
            {
                AddStepError();
                return;
            }

            StartBlackboxRoutine(Execute(new TaskSkillCommandFireExecute(item, skill, obj)));
        }

        /// <summary>
        /// Rebuilds attackNb and the damage preview for currentTarget. Each troop that has an
        /// attack skill is asked for its best base attack, and the lower and upper bounds are
        /// summed. For example, troops giving 2–4 and 3–5 together show 5–9. A troop with no valid
        /// attack is unselected instead of aimed.
        /// </summary>
        private void ShowAttackingPreview()
        {
            if (currentTarget == null)
            {
                return;
            }

            attackNb = 0;

            var lowerknown = 0;
            var higherKnown = 0;
            foreach (var troopData in troopsInRange)
            {
                if (troopData.attackSkill == null) continue;

                var value = troopData.troop.GetBestBaseAttackOn(currentTarget, out var targetDestroyableInfo, out var lower, out var higher);

                if (value == null || targetDestroyableInfo == null)
                {
                    AppendStep(new StepHUDINodeUnSelect(troopData.troop));
                    continue;
                }

                lowerknown += lower;
                higherKnown += higher;

                AppendStep(new StepHUDINodeAimTarget(troopData.troop, troopData.troop.GetCenterPosition(), currentTarget.GetCenterPosition()));
                AppendStep(new StepHUDINodeHover(troopData.troop));
                AppendStep(new StepINodeLookAt(troopData.troop, currentTarget.GetCenterPosition(), 0f, Ease.InSine));
                attackNb++;
            }

            var valueRangeInt = new ValueRangeInt(lowerknown, higherKnown);

            // An unscanned target gets a null range, so the predicted-damage text is built without
            // the summed numbers.
            if (!currentTarget.IsScanned())
            {
                valueRangeInt = null;
            }

            AppendStep(new StepHUDINodeTextInfoShow(currentTarget)
                .SetLineDamage(currentTarget.GetPredictedDamagesText(valueRangeInt), DamageConstant.DAMAGE_TYPE.HEALTH));
            // The target is hovered only when at least one troop can actually attack it.
            if (attackNb > 0) AppendStep(new StepHUDINodeHover(currentTarget));
        }

        /// <summary>
        /// Returns troops to their plain selected state: only those with an attack skill are
        /// reselected, and aim and hover are removed from all of them.
        /// </summary>
        private void HideTargetingUi()
        {
            if (currentTarget != null)
            {
                AppendStep(new StepHUDINodeUnHover(currentTarget));
                AppendStep(new StepHUDINodeTextInfoForceHide(currentTarget));
            }

            foreach (var troopData in troopsInRange)
            {
                if (troopData.attackSkill != null) AppendStep(new StepHUDINodeSelect(troopData.troop));
                AppendStep(new StepHUDINodeUnAimTarget(troopData.troop));
                AppendStep(new StepHUDINodeUnHover(troopData.troop));
            }
        }

        /// <summary>
        /// The caster is unselected and the able troops are selected instead. The searched grid
        /// nodes are tinted with the ally color.
        /// </summary>
        private void ShowUi()
        {
            AppendStep(new StepHUDINodeUnSelect(item));
            foreach (var troopData in troopsInRange)
            {
                if (troopData.attackSkill != null) AppendStep(new StepHUDINodeSelect(troopData.troop));
            }

            AppendStep(new StepHUDGridRadiusNodeShow(searchTroops.GetNodes(), node => { node.SetColor(ColorConstant.gridNodeAllyColor); }));
        }

        /// <summary>
        /// Reverses ShowUi and the targeting visuals. The null check covers deactivation when
        /// Initialize never built the search.
        /// </summary>
        private void HideUi()
        {
            HideTargetingUi();
            AppendStep(new StepHUDINodeSelect(item));
            foreach (var troopData in troopsInRange)
            {
                AppendStep(new StepHUDINodeUnSelect(troopData.troop));
            }

            if (searchTroops != null)
            {
                AppendStep(new StepHUDGridRadiusNodeHide(searchTroops.GetNodes()));
            }
        }

        #endregion Methods

        #region Nested Types

        /// <summary>
        /// Pairs each troop in range with its first base attack skill, which may be null.
        /// </summary>
        private struct TroopData
        {
            public INodeControllable troop;
            public ISkill attackSkill;
        }

        #endregion Nested Types
    }
}

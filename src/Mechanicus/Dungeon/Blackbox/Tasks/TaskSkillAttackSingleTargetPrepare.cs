/*
 * Runs the preparation phase of a single-target skill attack. The ITaskInitializable coroutine
 * searches for destroyable targets around the skill user, caches them by node, highlights them and
 * preselects the one nearest the camera. Activate then wires gamepad, mouse-hover and click
 * handlers that move the selection and confirm it. A confirmed target is passed to the skill's
 * attack task, followed by a skill-end task. Every HUD change is queued with AppendStep. The
 * handlers share search, cachedTargetInfos, selectedTarget (gamepad) and lastNodeDestroyable
 * (mouse), and expect initialization to have filled search before they fire.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.AssetLibrary;
using ZenveVik.Engine3D;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using ZenveVik.PathFinding;
using ZenveVik.Utils;
using I2.Loc;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Contexts;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;
using UnityEngine;
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Virtual hooks further down let subclasses change colors, the aim material, text info, error
    /// checks and the non-attack path without touching the selection flow.
    /// </summary>
    public class TaskSkillAttackSingleTargetPrepare : TaskSkillAttackPrepare, ITaskInitializable
    {
        protected TaskSkillAttackSingleTargetPrepare()
        {
        }
        
        protected TaskSkillAttackSingleTargetPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        /// <summary>
        /// Only yields the base coroutine, so running this task adds no behaviour beyond the base
        /// class.
        /// </summary>
        public override IEnumerator Execute()
        {
            yield return base.Execute();
        }

        /// <summary>
        /// Explicit interface implementation, so this setup coroutine is reachable only through
        /// ITaskInitializable and not by a plain call on the class.
        /// </summary>
        IEnumerator ITaskInitializable.Initialize()
        {
            // The subclass hook runs before anything else here, so overrides can prepare state
            // before the damage values are read and the search is built.
            Initialize();
            
            // Both values are cached because ShowTarget reads them on every hover or selection
            // change to build the damage preview.
            damageType = skill.GetDamageType();
            targetDamageValue = skill.GetFirstTargetValue();
            
            // Clears HUD left by an earlier run while selectedTarget still points at the old
            // target. HideUI returns at once while search is null, so the first run hides nothing.
            HideUI();
            
            // The cache is emptied before it is refilled, because Dictionary.Add throws on a key
            // that is already present.
            cachedTargetInfos.Clear();
            selectedTarget = null;
            
            search = new TargetDestroyableSearch(item, skill.Get<SkillBehaviourTarget>().GetDefaultInfo());
            search.SearchTarget(true);
            
            // Takes the user's own tiles out of the search's node collection, which
            // ShowMainTargets later hands to the grid radius display.
            foreach (GridNode gridNode in item.GetGridNodes())
            {
                search.GetNodes().Remove(gridNode);
            }

            foreach (TargetDestroyableInfo info in search.GetTargets())
            {
                // Keyed by target node so that hover, click and gamepad handlers can map a node
                // back to its search info in constant time.
                cachedTargetInfos.Add(info.GetTarget(), info);
            }
            
            ShowMainTargets();

            // Picks the target whose center is nearest the camera. With distances 12 and 8 the
            // second wins. The comparison is strict, so on a tie the earlier target in the list is
            // kept. With no targets both stay null.
            TargetDestroyableInfo firstTarget = null;
            float distance = float.MaxValue;

            foreach (TargetDestroyableInfo info in search.GetTargets())
            {
                float d = Vector3.Distance(info.GetTarget().GetCenterPosition(), BattleManager.engine3D.containerCamera.transform.position);
                if (d < distance)
                {
                    distance = d;
                    firstTarget = info;
                }
            }

            if (firstTarget != null)
            {
                selectedTarget = firstTarget.GetTarget();
            }

            // When nothing is in reach, a tutorial popup tied to a saved story entry is shown, and
            // selectedTarget remains null.
            if (search.GetTargets().Count == 0)
            {
                yield return Execute(new TaskTutorialPopup(
                    UITutoStoryManager.POSITION.MIDDLE,
                    AssetLibrary.Get<StoryLibrary>().tutoBattleSelectWeaponAllOutOfRange.messages,
                    SaveManager.Get().dataArk.story.tutoBattleSelectWeaponAllOutOfRange,
                    0));
            }
        }

        /// <summary>
        /// The immediate OnControllerTypeChange call brings the HUD in line with the current
        /// controller without waiting for the next change event.
        /// </summary>
        public override void Activate()
        {
            base.Activate();

            AppendStep(new StepGameContext(GameContext<GameContextBattleSkillAttackSingleTarget>.Instance, GameContextSystem.INDEX.SUB1));

            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
            OnControllerTypeChange(ControllerManager.GetControllerType());
            
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit += OnSubmit;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown += OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepadCamera>().OnGridNodeUpdate += OnGamepadGridNodeUpdate;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnHovered += OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnSelected += OnSelected;
            
            // Interaction subtasks are turned off while the player is choosing a target.
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
        }

        /// <summary>
        /// Every subscription made in Activate is removed here. If any were missed, that handler
        /// would keep queuing HUD steps after the task ends.
        /// </summary>
        public override void Deactivate()
        {
            base.Deactivate();

            AppendStep(new StepGameContext(GameContext<GameContextNone>.Instance, GameContextSystem.INDEX.SUB1));
            
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;

            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit -= OnSubmit;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown -= OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepadCamera>().OnGridNodeUpdate -= OnGamepadGridNodeUpdate;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnHovered -= OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnSelected -= OnSelected;

            HideUI();
            
            AppendStep(new StepUIErrorMessageHide());
        }

        /// <summary>
        /// Gamepad cursor movement. It takes the first target, other than the current one, whose
        /// grid nodes include the cursor node. If no target stands there, the selection does not
        /// change. The camera is not recentred here.
        /// </summary>
        private void OnGamepadGridNodeUpdate(GridNode gridNode)
        {
            foreach (TargetDestroyableInfo info in search.GetTargets())
            {
                if (selectedTarget == info.GetTarget())
                {
                    continue;
                }
                
                if (info.GetTarget().GetGridNodes().Contains(gridNode))
                {
                    if (selectedTarget != null)
                    {
                        AppendStep(new StepHUDINodeUnHover(selectedTarget));
                        AppendStep(new StepHUDINodeUnAimTarget(selectedTarget));
                        AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
                    }

                    selectedTarget = info.GetTarget();
                    ShowTarget(info.GetTarget());
                    break;
                }
            }
        }

        /// <summary>
        /// Leaving gamepad mode removes the gamepad highlight but keeps selectedTarget. Returning
        /// to gamepad shows and recentres on it again, or shows a no-target error when there is
        /// none.
        /// </summary>
        private void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            if (type != ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                if (selectedTarget != null)
                {
                    AppendStep(new StepHUDINodeUnHover(selectedTarget));
                    AppendStep(new StepHUDINodeUnAimTarget(selectedTarget));
                    AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
                }

                AppendStep(new StepUIErrorMessageHide());
            }
            else if (type == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                ShowTarget(selectedTarget, true);
                
                if (selectedTarget == null)
                {
                    AppendStep(new StepUIErrorMessageShow(ScriptLocalization.UI.ErrorNoAvailableTarget, -1f));
                }
            }
        }

        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// The color applied to every node of the search radius in ShowMainTargets.
        /// </summary>
        protected virtual Color GetGridNodeRadiusColor()
        {
            return ColorConstant.gridNodeEnemyColor;
        }

        /// <summary>
        /// Returning null makes ShowTarget skip the aim line.
        /// </summary>
        protected virtual Material GetAimMaterial()
        {
            return AssetLibrary.Get<HUDLibrary>().matLineAimTarget;
        }

        /// <summary>
        /// Returning false skips the per-target select markers while still drawing the radius.
        /// </summary>
        protected virtual bool SelectMainTargets()
        {
            return true;
        }

        /// <summary>
        /// Returning true sends text info through TextInfoDisplay instead of the built-in damage
        /// preview.
        /// </summary>
        protected virtual bool OverrideTextInfoDisplay()
        {
            return false;
        }

        protected virtual void TextInfoDisplay(INodeDestroyable nodeDestroyable)
        {
        }

        /// <summary>
        /// Returning false skips every unavailable-target visual in both ShowMainTargets and
        /// HideMainTargets.
        /// </summary>
        protected virtual bool NeedToShowErrors()
        {
            return true;
        }

        protected virtual void CustomShowMainTarget()
        {
        }

        protected virtual void CustomHideMainTarget()
        {
        }

        /// <summary>
        /// Only out-of-range unavailable targets get a distance display here. No-line-of-sight
        /// visuals appear only when hovered, in OnHovered.
        /// </summary>
        void ShowMainTargets()
        {
            if (search == null)
            {
                return;
            }

            CustomShowMainTarget();
            
            if (SelectMainTargets())
            {
                foreach (TargetDestroyableInfo info in search.GetTargets())
                {
                    AppendStep(new StepHUDINodeSelect(info.GetTarget()));
                }
            }

            // The node color is supplied as a callback, so the hook is evaluated for each node as
            // the step applies it.
            AppendStep(new StepHUDGridRadiusNodeShow(search.GetNodes(), node => node.SetColor(GetGridNodeRadiusColor())));

            foreach (ITargetUnavailable<INodeSkillable, INodeDestroyable> targetUnavailable in search.GetUnavailableTargets())
            {
                if (!NeedToShowErrors())
                {
                    continue;
                }
                
                if (targetUnavailable is TargetUnavailableOutOfRange<INodeSkillable, INodeDestroyable> outOfRange)
                {
                    AppendStep(new StepHUDINodeDestroyableFOVDistanceShow(
                        targetUnavailable.Target,
                        BattleGameplayConfig.GetDistance(item.GetCenterPosition(), targetUnavailable.Target.GetCenterPosition()),
                        false));
                }
            }
        }

        /// <summary>
        /// Called only from HideUI, which has already returned if search is null. The string keys
        /// built from GetHashCode must match the ones OnHovered uses to draw the blocked lines and
        /// marker, or those objects would stay on screen.
        /// </summary>
        void HideMainTargets()
        {
            CustomHideMainTarget();
            
            foreach (TargetDestroyableInfo info in search.GetTargets())
            {
                AppendStep(new StepHUDINodeUnSelect(info.GetTarget()));
                AppendStep(new StepHUDINodeUnAimTarget(info.GetTarget()));
            }

            if (search != null)
            {
                AppendStep(new StepHUDGridRadiusNodeHide(search.GetNodes()));
            }

            foreach (TargetDestroyableInfo info in search.GetTargets())
            {
                AppendStep(new StepHUDINodeDestroyableFOVDistanceHide(info.GetTarget()));
            }
            
            foreach (ITargetUnavailable<INodeSkillable, INodeDestroyable> targetUnavailable in search.GetUnavailableTargets())
            {
                if (!NeedToShowErrors())
                {
                    continue;
                }
                
                if (targetUnavailable is TargetUnavailableOutOfRange<INodeSkillable, INodeDestroyable> outOfRange)
                {
                    AppendStep(new StepHUDINodeDestroyableFOVDistanceHide(targetUnavailable.Target));
                }
                
                if (targetUnavailable is TargetUnavailableNoLineOfSight<INodeSkillable, INodeDestroyable> noLineOfSight)
                {
                    AppendStep(new StepHUDLineHide(targetUnavailable.GetHashCode() + "StartBlocked"));
                    AppendStep(new StepHUDObjectHide(targetUnavailable.GetHashCode() + "Blocked"));
                    AppendStep(new StepHUDLineHide(targetUnavailable.GetHashCode() + "EndBlocked"));
                }

                if (targetUnavailable is TargetUnavailableOutOfRange<INodeSkillable, INodeDestroyable> outOfRange2)
                {
                    AppendStep(new StepHUDINodeTextInfoForceHide(targetUnavailable.Target));
                } 
            }
        }

        /// <summary>
        /// Shoulder buttons cycle through the valid targets, and nothing happens while none is
        /// selected.
        /// </summary>
        void OnDown(ControllerManager.CONTROLLER_MAPPING mapping)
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
        /// Example: with 3 targets and the selection at index 0, index becomes -1 and wraps to 2.
        /// If the selection is not in the list, index stays 0. With 0 or 1 targets there is nothing
        /// to cycle.
        /// </summary>
        void PrevTarget()
        {
            if (search.GetTargets().Count <= 1)
            {
                return;
            }
            
            int index = 0;
            for (int i = 0; i < search.GetTargets().Count; i++)
            {
                TargetDestroyableInfo info = search.GetTargets()[i];
                if (info.GetTarget() == selectedTarget)
                {
                    index = i - 1;
                    break;
                }
            }

            if (index < 0)
            {
                index = search.GetTargets().Count - 1;
            }

            // Removes the old target's hover, aim and text before switching, so only one target is
            // highlighted at a time.
            if (selectedTarget != null)
            {
                AppendStep(new StepHUDINodeUnHover(selectedTarget));
                AppendStep(new StepHUDINodeUnAimTarget(selectedTarget));
                AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
            }
            
            selectedTarget = search.GetTargets()[index].GetTarget();
            ShowTarget(search.GetTargets()[index].GetTarget(), true);
        }

        /// <summary>
        /// Example: with 3 targets and the selection at index 2, index becomes 3 and wraps to 0. A
        /// selection not in the list also ends at 0.
        /// </summary>
        void NextTarget()
        {
            if (search.GetTargets().Count <= 1)
            {
                return;
            }
            
            int index = 0;
            for (int i = 0; i < search.GetTargets().Count; i++)
            {
                TargetDestroyableInfo info = search.GetTargets()[i];
                if (info.GetTarget() == selectedTarget)
                {
                    index = i + 1;
                    break;
                }
            }
            
            if (index >= search.GetTargets().Count)
            {
                index = 0;
            }

            if (selectedTarget != null)
            {
                AppendStep(new StepHUDINodeUnHover(selectedTarget));
                AppendStep(new StepHUDINodeUnAimTarget(selectedTarget));
                AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
            }
            
            selectedTarget = search.GetTargets()[index].GetTarget();
            ShowTarget(search.GetTargets()[index].GetTarget(), true);
        }

        /// <summary>
        /// Gamepad confirm. With no selection it queues the error step instead of attacking.
        /// </summary>
        void OnSubmit()
        {
            if (selectedTarget == null)
            {
                AddStepError();
                return;
            }
            
            Select(selectedTarget);
        }
        
        /// <summary>
        /// Mouse clicks are ignored in gamepad mode, so that only OnSubmit confirms there.
        /// </summary>
        private void OnSelected(INodeDestroyable nodeDestroyable)
        {
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                return;
            }
        
            Select(nodeDestroyable);
        }

        /// <summary>
        /// Shared confirm path for mouse and gamepad. A node that is absent from the cache, such as
        /// an unavailable target, ends in the error step.
        /// </summary>
        private void Select(INodeDestroyable nodeDestroyable)
        {
            if (nodeDestroyable != null)
            {
                AppendStep(new StepHUDINodeUnHover(nodeDestroyable));
                AppendStep(new StepHUDINodeUnAimTarget(nodeDestroyable));
            }

            targetDestroyableInfo = GetTargetInfo(nodeDestroyable);
            if (targetDestroyableInfo == null)
            {
                AddStepError();
                return;
            }
            
            // The selection sound plays before CheckError, so it is heard even when the error path
            // follows.
            Camera.main.gameObject.SafePlayOneShotAttached("event:/UI/M_UI_EnemySelection");

            if (CheckError())
            {
                AddStepError();
                return;
            }

            // targetDestroyableInfo is set just above and is the value Attack passes to the attack
            // task.
            StartBlackboxRoutine(Attack());
        }

        /// <summary>
        /// Hook for subclasses. Returning true blocks the attack and shows the error step.
        /// </summary>
        protected virtual bool CheckError()
        {
            return false;
        }

        /// <summary>
        /// Both the mouse-hovered node and the gamepad selection are cleared, because either one
        /// may carry hover, aim and text visuals.
        /// </summary>
        void HideUI()
        {
            if (search == null)
            {
                return;
            }
            
            HideMainTargets();
            AppendStep(new StepUIMouseInfoHide());

            if (lastNodeDestroyable != null)
            {
                AppendStep(new StepHUDINodeUnHover(lastNodeDestroyable));
                AppendStep(new StepHUDINodeUnAimTarget(lastNodeDestroyable));
                AppendStep(new StepHUDINodeTextInfoForceHide(lastNodeDestroyable));
            }

            if (selectedTarget != null)
            {
                AppendStep(new StepHUDINodeUnHover(selectedTarget));
                AppendStep(new StepHUDINodeUnAimTarget(selectedTarget));
                AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
            }
        }

        /// <summary>
        /// Mouse hover, ignored in gamepad mode. It first removes every visual of the previously
        /// hovered node, including its blocked-line objects. A null node (pointer left every
        /// target) only clears, and lastNodeDestroyable keeps its old value.
        /// </summary>
        void OnHovered(INodeDestroyable nodeDestroyable)
        {
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                return;
            }
            
            if (lastNodeDestroyable != null)
            {
                AppendStep(new StepHUDINodeUnHover(lastNodeDestroyable));
                AppendStep(new StepHUDINodeTextInfoForceHide(lastNodeDestroyable));
                AppendStep(new StepHUDINodeUnAimTarget(lastNodeDestroyable));
                
                foreach (ITargetUnavailable<INodeSkillable, INodeDestroyable> targetUnavailable in search.GetUnavailableTargets())
                {
                    if (targetUnavailable.Target != lastNodeDestroyable)
                    {
                        continue;
                    }
                    
                    if (targetUnavailable is TargetUnavailableNoLineOfSight<INodeSkillable, INodeDestroyable> noLineOfSight)
                    {
                        AppendStep(new StepHUDLineHide(targetUnavailable.GetHashCode() + "StartBlocked"));
                        AppendStep(new StepHUDObjectHide(targetUnavailable.GetHashCode() + "Blocked"));
                        AppendStep(new StepHUDLineHide(targetUnavailable.GetHashCode() + "EndBlocked"));
                    }

                    if (targetUnavailable is TargetUnavailableOutOfRange<INodeSkillable, INodeDestroyable> outOfRange)
                    {
                        AppendStep(new StepHUDINodeTextInfoForceHide(targetUnavailable.Target));
                    }
                }
            }

            if (nodeDestroyable == null)
            {
                return;
            }
            
            lastNodeDestroyable = nodeDestroyable;
            // ShowTarget draws hover only for cached, valid targets. The loop below adds the
            // explanation shown for unavailable ones.
            ShowTarget(lastNodeDestroyable);
            
            foreach (ITargetUnavailable<INodeSkillable, INodeDestroyable> targetUnavailable in search.GetUnavailableTargets())
            {
                if (targetUnavailable.Target != lastNodeDestroyable)
                {
                    continue;
                }
                
                if (targetUnavailable is TargetUnavailableNoLineOfSight<INodeSkillable, INodeDestroyable> noLineOfSight)
                {
                    // A red line runs from the start position to the blocking hit point, a blocked
                    // marker sits at the hit, and a blue line continues to the end position. The
                    // keys match those hidden in HideMainTargets.
                    AppendStep(new StepHUDLineDraw(
                        targetUnavailable.GetHashCode() + "StartBlocked",
                        new List<Vector3>
                        {
                            noLineOfSight.startPosition,
                            noLineOfSight.hit.point
                        },
                        Color.red,
                        4f,
                        Vector3.zero,
                        AssetLibrary.Get<HUDLibrary>().matAreaLine,
                        null));
                    AppendStep(new StepHUDObjectShow(
                        targetUnavailable.GetHashCode() + "Blocked",
                        AssetLibrary.Get<HUDLibrary>().prefabHUDBlocked,
                        noLineOfSight.hit.point,
                        noLineOfSight.hit.point,
                        Vector3.one));
                    AppendStep(new StepHUDLineDraw(
                        targetUnavailable.GetHashCode() + "EndBlocked",
                        new List<Vector3>
                        {
                            noLineOfSight.hit.point,
                            noLineOfSight.endPosition
                        },
                        Color.blue,
                        4f,
                        Vector3.zero,
                        AssetLibrary.Get<HUDLibrary>().matAreaLine,
                        null));
                }

                // Out-of-range targets get an "out of range" text line instead of a damage
                // preview.
                if (targetUnavailable is TargetUnavailableOutOfRange<INodeSkillable, INodeDestroyable> outOfRange)
                {
                    AppendStep(new StepHUDINodeTextInfoShow(
                        targetUnavailable.Target, -1f).SetLine1(
                        I2LocalizationManager.Format(ScriptLocalization.HUD.OutOfRange, new object[0]), Color.white));
                } 
            }
        }
        
        /// <summary>
        /// Only nodes in the cache get hover, aim and text. When center is true the camera snaps
        /// instantly to the node and the gamepad virtual cursor is reset.
        /// </summary>
        void ShowTarget(INodeDestroyable nodeDestroyable, bool center = false)
        {
            if (nodeDestroyable == null)
            {
                return;
            }

            if (center)
            {
                AppendStep(new StepCameraCenter(
                    BattleManager.engine3D.containerCamera,
                    nodeDestroyable.GetCenterPosition(),
                    0,
                    20,
                    InputInterpreterGamepadCamera.ResetVirtualPosition).SetInstant());
            }

            if (GetTargetInfo(nodeDestroyable) != null)
            {
                AppendStep(new StepHUDINodeHover(nodeDestroyable));
                if (GetAimMaterial() != null)
                {
                    AppendStep(new StepHUDINodeAimTarget(nodeDestroyable, item.GetCenterPosition(), nodeDestroyable.GetCenterPosition(), 1, GetAimMaterial()));
                }

                if (OverrideTextInfoDisplay())
                {
                    TextInfoDisplay(nodeDestroyable);
                }
                else
                {
                    // The damage preview needs a target value and a damage type other than NONE,
                    // otherwise no text step is queued.
                    if (targetDamageValue != null && damageType != DamageConstant.DAMAGE_TYPE.NONE)
                    {
                        ValueRangeInt damages = nodeDestroyable.GetPredictedDamages(damageType, targetDamageValue);

                        // The friendly-fire flag is set when the user's faction and the target's
                        // faction compare as SAME.
                        StepHUDINodeTextInfoShow step = new StepHUDINodeTextInfoShow(
                            nodeDestroyable,
                            -1).SetLineDamage(
                            nodeDestroyable.GetPredictedDamagesText(damages), damageType).SetDead(
                            nodeDestroyable.GetPredictedDeath(damages)).SetFriendlyFire(
                            item.GetPlayer().Faction.Compare(nodeDestroyable.GetPlayer().Faction) == Faction.RELATION_TYPE.SAME);

                        if (item.IsIgnoringArmor(skill, damageType))
                        {
                            step.SetLine(ScriptLocalization.HUD.IgnoreArmor, Color.white);
                        }
                        
                        // The armor-break line shows the current and maximum values that
                        // GetBreakingArmor returns through its out parameters.
                        if (item.GetBreakingArmor(skill, out int currentBreakArmorValue, out int maxBreakArmorValue))
                        {
                            step.SetLine(I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Break_Armors, new object[] { currentBreakArmorValue, maxBreakArmorValue }), Color.white);
                        }

                        AppendStep(step);
                    }
                }
            }
        }

        /// <summary>
        /// Plays the skill's use sound. If the behaviour task reports that the attack is not
        /// executable, Use runs instead. Otherwise the chosen target info goes to the attack task,
        /// and the skill-end task runs after it.
        /// </summary>
        private IEnumerator Attack()
        {
            FmodExtensions.SafePlayOneShotAttached(SoundLibrary.attached, skill.GetRefSkill().GetUseSound());
            
            if (!skill.GetBehaviourTask().IsAttackExecutable())
            {
                yield return Use();
                yield break;
            }
            
            ITaskNodeSkillableSkillAttack task = skill.GetBehaviourTask().GetTaskAttackExecute();
            task.AddTargetInfo(targetDestroyableInfo);
            yield return Execute(task);
            
            yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
        }
        
        /// <summary>
        /// Default non-attack path: it only ends the skill. Subclasses may override it.
        /// </summary>
        protected virtual IEnumerator Use()
        {
            yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
        }

        /// <summary>
        /// TryGetValue leaves info null on a miss, so unknown nodes give null. It throws on a null
        /// key, which is why callers such as ShowTarget check for null first.
        /// </summary>
        TargetDestroyableInfo GetTargetInfo(INodeDestroyable nodeDestroyable)
        {
            cachedTargetInfos.TryGetValue(nodeDestroyable, out TargetDestroyableInfo info);
            return info;
        }
        
        /// <summary>
        /// Node last hovered with the mouse, kept so that its visuals can be removed on the next
        /// hover or in HideUI.
        /// </summary>
        INodeDestroyable lastNodeDestroyable;
        /// <summary>
        /// Gamepad selection, also read by OnSubmit. It is null when no target is available.
        /// </summary>
        INodeDestroyable selectedTarget;
        
        TargetDestroyableSearch search;
        /// <summary>
        /// Set by Select just before Attack runs, and protected so that subclasses can read the
        /// confirmed target.
        /// </summary>
        protected TargetDestroyableInfo targetDestroyableInfo;

        readonly Dictionary<INodeDestroyable, TargetDestroyableInfo> cachedTargetInfos = new Dictionary<INodeDestroyable, TargetDestroyableInfo>();
        
        DamageConstant.DAMAGE_TYPE damageType;
        /// <summary>
        /// Read from the skill's first-target value during initialization and used for predicted
        /// damage. When it is null, ShowTarget shows no damage preview.
        /// </summary>
        protected SkillBehaviourTargetInfoValue targetDamageValue;
    }
}

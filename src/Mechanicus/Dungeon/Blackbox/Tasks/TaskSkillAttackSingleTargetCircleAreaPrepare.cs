/*
 * Runs the aiming phase of a blast skill. Initialize clears any earlier marks, then Search fills
 * two caches: each main target's info, and for each info the search of the circle around it. It
 * then shows the main targets and picks a starting target for the gamepad. Activate subscribes the
 * input handlers and Deactivate removes the same ones. Hovering, or stepping with the shoulders,
 * marks a target's circle and the damage each unit would take. A click or a submit goes through
 * Select, which stores the chosen info and starts Attack; Attack fills the skill's execute task
 * from GetAttackableTargets and then ends the skill. Cycle reads search without a null check, so
 * Search must have run before gamepad input arrives.
 */
using System.Collections;
using System.Collections.Generic;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using ZenveVik.PathFinding;
using ZenveVik.Utils;
using I2.Loc;
using JetBrains.Annotations;
using Mechanicus.Contexts;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.HUD;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Aiming phase of an attack on one target that also strikes the circle around it (a blast):
    /// the valid main targets are shown, hovering one (or picking it with the gamepad shoulders)
    /// shows the circle it would blast and every unit caught in it, and confirming attacks the
    /// main target and the units of its circle. Target info 0 of the skill finds the main targets,
    /// target info 1 the circle around the chosen one; a skill without it hits the main target
    /// only.
    /// </summary>
    public class TaskSkillAttackSingleTargetCircleAreaPrepare : TaskSkillAttackPrepare, ITaskInitializable
    {
        /// <summary>
        /// The chosen main target's info, set by SelectTarget. It is null when the chosen unit is
        /// not a main target, which makes Select report an error and makes GetAttackableTargets
        /// yield nothing.
        /// </summary>
        protected TargetDestroyableInfo targetDestroyableInfo;

        /// <summary>
        /// The unit last hovered with the mouse, kept so that the next hover or HideUI can clear
        /// its marks.
        /// </summary>
        private INodeDestroyable lastNodeDestroyable;

        /// <summary>
        /// The gamepad's current main target. Cycle moves it and OnSubmit confirms it; Search
        /// resets it to null.
        /// </summary>
        private INodeDestroyable selectedTarget;

        /// <summary>
        /// The main-target search built by Search. Its targets are the main targets, and its nodes,
        /// minus the attacker's own, are the range drawn in the enemy colour.
        /// </summary>
        private TargetDestroyableSearch search;

        /// <summary>
        /// Stops ShowMainTargets from appending the select steps twice; HideMainTargets clears it.
        /// </summary>
        private bool isShowingMainTargets;

        /// <summary>
        /// Keyed by unit, holding the first info found for that unit. HideTarget also uses it to
        /// tell whether a unit of a circle is itself a main target.
        /// </summary>
        private readonly Dictionary<INodeDestroyable, TargetDestroyableInfo> cachedTargetInfos =
            new Dictionary<INodeDestroyable, TargetDestroyableInfo>();

        /// <summary>
        /// Keyed by the info object, not by the unit, so lookups must pass the same instance stored
        /// in cachedTargetInfos. It stays empty when the skill has no target info 1.
        /// </summary>
        private readonly Dictionary<TargetDestroyableInfo, TargetDestroyableSearch> cachedAreaSearches =
            new Dictionary<TargetDestroyableInfo, TargetDestroyableSearch>();

        public TaskSkillAttackSingleTargetCircleAreaPrepare()
        {
        }

        public TaskSkillAttackSingleTargetCircleAreaPrepare(INodeSkillable nodeSkillable, ISkill skill) : base(nodeSkillable, skill)
        {
        }

        public override IEnumerator Execute()
        {
            yield return base.Execute();
        }

        /// <summary>
        /// HideUI comes first so the marks of a previous search are cleared while the old search is
        /// still known; on the first run search is null and HideUI does nothing.
        /// </summary>
        IEnumerator ITaskInitializable.Initialize()
        {
            HideUI();
            Search();
            ShowMainTargets();

            // The gamepad starts on the valid target closest to the battle camera.
            selectedTarget = null;
            // Starting at float.MaxValue lets the first target always win. With targets 4 and 7
            // units from the camera, the one at 4 is picked. With no targets, selectedTarget stays
            // null and a submit reports an error.
            float distance = float.MaxValue;
            foreach (TargetDestroyableInfo info in search.GetTargets())
            {
                float d = Vector3.Distance(info.GetTarget().GetCenterPosition(), BattleManager.engine3D.containerCamera.transform.position);
                if (d < distance)
                {
                    distance = d;
                    selectedTarget = info.GetTarget();
                }
            }

            yield break;
        }

        /// <summary>
        /// Finds the main targets, and for each the units of the circle around it.
        /// </summary>
        public void Search()
        {
            // Clearing both caches and the choice stops the HUD helpers from finding infos of an
            // earlier search.
            cachedTargetInfos.Clear();
            cachedAreaSearches.Clear();
            selectedTarget = null;
            targetDestroyableInfo = null;

            SkillBehaviourTarget behaviourTarget = skill.Get<SkillBehaviourTarget>();
            search = new TargetDestroyableSearch(item, behaviourTarget.GetDefaultInfo());
            search.SearchTarget(true);
            // The attacker's own nodes are removed from the node list the search holds, so the
            // range drawn later leaves out the tiles it stands on.
            foreach (GridNode gridNode in item.GetGridNodes())
            {
                search.GetNodes().Remove(gridNode);
            }

            SkillBehaviourTargetInfo areaInfo = behaviourTarget.GetInfo(1);
            foreach (TargetDestroyableInfo info in search.GetTargets())
            {
                // A unit may appear in several infos; only the first is kept, so each unit gets
                // one circle.
                if (cachedTargetInfos.ContainsKey(info.GetTarget()))
                {
                    continue;
                }

                cachedTargetInfos.Add(info.GetTarget(), info);
                if (areaInfo == null)
                {
                    continue;
                }

                // The circle is measured from the main target's centre, and only its area counts:
                // melee rules do not filter the units it catches.
                TargetDestroyableSearch areaSearch = new TargetDestroyableSearch(item, areaInfo);
                areaSearch.SetDisableAggroMelee();
                areaSearch.SetOriginNodeToNull();
                areaSearch.SetOrigin(info.GetTarget().GetCenterPosition());
                // The look-at point is the target's centre pushed on along the line from the
                // attacker. An attacker at (0,0,0) and a target at (2,0,0) give (4,0,0), so any
                // direction the area uses points away from the attacker.
                areaSearch.SetLookAt(info.GetTarget().GetCenterPosition() + (info.GetTarget().GetCenterPosition() - item.GetCenterPosition()));
                areaSearch.SearchTarget(true);
                cachedAreaSearches.Add(info, areaSearch);
            }
        }

        public void SelectTarget(INodeDestroyable nodeDestroyable)
        {
            // A unit that is not a main target, or null, leaves the choice at null.
            targetDestroyableInfo = GetTargetInfo(nodeDestroyable);
        }

        /// <summary>
        /// The attack of the skill on the chosen target and the units of its circle, the main
        /// target first.
        /// </summary>
        public ITaskNodeSkillableSkillAttack GetTask(ISkill skillAttackExecutable)
        {
            // The execute task comes from the skill passed in. When it is null, nothing is
            // attacked and the caller gets null.
            ITaskNodeSkillableSkillAttack task = skillAttackExecutable.GetBehaviourTask().GetTaskAttackExecute();
            if (task == null)
            {
                return null;
            }

            foreach (TargetDestroyableInfo info in GetAttackableTargets())
            {
                task.AddTargetInfo(info);
            }

            return task;
        }

        /// <summary>
        /// This is a lazy iterator, so it reads targetDestroyableInfo only when enumerated. The
        /// main target comes first, and it is left out of the circle's targets so it is not added
        /// twice.
        /// </summary>
        protected IEnumerable<TargetDestroyableInfo> GetAttackableTargets()
        {
            if (targetDestroyableInfo == null)
            {
                yield break;
            }

            yield return targetDestroyableInfo;

            TargetDestroyableSearch areaSearch = GetAreaSearch(targetDestroyableInfo);
            if (areaSearch == null)
            {
                yield break;
            }

            foreach (TargetDestroyableInfo info in areaSearch.GetTargets())
            {
                if (info.GetTarget() != targetDestroyableInfo.GetTarget())
                {
                    yield return info;
                }
            }
        }

        /// <summary>
        /// Each handler added here must be removed in Deactivate; otherwise repeated activations
        /// would stack handlers and run a choice more than once.
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            AppendStep(new StepGameContext(GameContext<GameContextBattleSkillAttackSingleTarget>.Instance, GameContextSystem.INDEX.SUB1));

            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit += OnSubmit;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown += OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnHovered += OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnSelected += OnSelected;

            // Only the gamepad gets an initial highlight; a mouse user sees none until hovering.
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD && selectedTarget != null)
            {
                ShowTarget(selectedTarget, true);
            }

            // Clicks go to the aim, not to the interactive objects.
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
        }

        /// <summary>
        /// Removes every handler Activate added and clears what the task drew.
        /// </summary>
        public override void Deactivate()
        {
            base.Deactivate();
            AppendStep(new StepGameContext(GameContext<GameContextNone>.Instance, GameContextSystem.INDEX.SUB1));

            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit -= OnSubmit;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown -= OnDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnHovered -= OnHovered;
            InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnSelected -= OnSelected;

            HideUI();
            AppendStep(new StepUIErrorMessageHide());
        }

        /// <summary>
        /// On the gamepad the shoulders drive the highlight, so hover events are ignored. A null
        /// hover, when the pointer leaves a unit, only clears the previous marks.
        /// </summary>
        private void OnHovered(INodeDestroyable nodeDestroyable)
        {
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                return;
            }

            if (lastNodeDestroyable != null)
            {
                HideTarget(lastNodeDestroyable);
            }

            lastNodeDestroyable = nodeDestroyable;
            if (nodeDestroyable != null)
            {
                ShowTarget(nodeDestroyable);
            }
        }

        private void OnSelected(INodeDestroyable nodeDestroyable)
        {
            // On the gamepad the choice is confirmed with submit only.
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                return;
            }

            Select(nodeDestroyable);
        }

        /// <summary>
        /// A null selectedTarget, as when Initialize found no target, turns the press into an error
        /// step.
        /// </summary>
        private void OnSubmit()
        {
            if (selectedTarget == null)
            {
                AddStepError();
                return;
            }

            Select(selectedTarget);
        }

        /// <summary>
        /// Only the two first shoulder buttons are handled; every other mapping is ignored.
        /// </summary>
        private void OnDown(ControllerManager.CONTROLLER_MAPPING mapping)
        {
            switch (mapping)
            {
                case ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1:
                    Cycle(-1);
                    break;
                case ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_1:
                    Cycle(1);
                    break;
            }
        }

        /// <summary>
        /// Steps through the main targets, wrapping at both ends.
        /// </summary>
        private void Cycle(int step)
        {
            List<TargetDestroyableInfo> targets = search.GetTargets();
            if (targets.Count == 0)
            {
                return;
            }

            int index = -1;
            for (int i = 0; i < targets.Count; i++)
            {
                if (targets[i].GetTarget() == selectedTarget)
                {
                    index = i;
                    break;
                }
            }

            // Adding Count before the modulo keeps the result non-negative. With 3 targets and
            // index 0, a step of -1 gives (0-1+3)%3=2. An index of -1, when no target is selected,
            // starts at 0.
            index = index < 0 ? 0 : (index + step + targets.Count) % targets.Count;
            if (selectedTarget != null)
            {
                HideTarget(selectedTarget);
            }

            selectedTarget = targets[index].GetTarget();
            ShowTarget(selectedTarget, true);
        }

        /// <summary>
        /// The unit's hover and aim marks are cleared before the choice is checked, so they are
        /// gone even when the choice fails.
        /// </summary>
        private void Select(INodeDestroyable nodeDestroyable)
        {
            if (nodeDestroyable != null)
            {
                AppendStep(new StepHUDINodeUnHover(nodeDestroyable));
                AppendStep(new StepHUDINodeUnAimTarget(nodeDestroyable));
            }

            SelectTarget(nodeDestroyable);
            // On failure an error step is added and the task stays in aiming, so another unit can
            // be chosen.
            if (targetDestroyableInfo == null || !skill.GetBehaviourTask().IsAttackExecutable())
            {
                AddStepError();
                return;
            }

            Camera.main.gameObject.SafePlayOneShotAttached("event:/UI/M_UI_EnemySelection");
            StartBlackboxRoutine(Attack());
        }

        /// <summary>
        /// The skill is ended even when no execute task exists, so the turn still closes.
        /// </summary>
        private IEnumerator Attack()
        {
            ITaskNodeSkillableSkillAttack task = GetTask(skill);
            if (task != null)
            {
                yield return Execute(task);
            }

            yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
        }

        private void ShowMainTargets()
        {
            if (search == null || isShowingMainTargets)
            {
                return;
            }

            isShowingMainTargets = true;
            foreach (TargetDestroyableInfo info in search.GetTargets())
            {
                AppendStep(new StepHUDINodeSelect(info.GetTarget()));
            }

            // The range of the main search is coloured as enemy nodes.
            AppendStep(new StepHUDGridRadiusNodeShow(search.GetNodes(), node => node.SetColor(ColorConstant.gridNodeEnemyColor)));
        }

        private void HideMainTargets()
        {
            if (search == null)
            {
                return;
            }

            isShowingMainTargets = false;
            foreach (TargetDestroyableInfo info in search.GetTargets())
            {
                AppendStep(new StepHUDINodeUnSelect(info.GetTarget()));
                AppendStep(new StepHUDINodeUnAimTarget(info.GetTarget()));
            }

            AppendStep(new StepHUDGridRadiusNodeHide(search.GetNodes()));
        }

        /// <summary>
        /// A valid main target gets the aim line and the damage it would take; the units of its
        /// circle are marked with theirs.
        /// </summary>
        private void ShowTarget(INodeDestroyable nodeDestroyable, bool center = false)
        {
            if (nodeDestroyable == null)
            {
                return;
            }

            if (center)
            {
                // The camera centres at once, and the gamepad camera's virtual position is reset
                // through the passed callback.
                AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, nodeDestroyable.GetCenterPosition(), 0, 20,
                    InputInterpreterGamepadCamera.ResetVirtualPosition).SetInstant());
            }

            // A unit that is not a main target gets at most the camera centring: no aim line,
            // damage or circle.
            TargetDestroyableInfo info = GetTargetInfo(nodeDestroyable);
            if (info == null)
            {
                return;
            }

            AppendStep(new StepHUDINodeHover(nodeDestroyable));
            AppendStep(new StepHUDINodeAimTarget(nodeDestroyable, item.GetCenterPosition(), nodeDestroyable.GetCenterPosition(), 1,
                AssetLibrary.Get<HUDLibrary>().matLineAimTarget));
            // The main target uses the skill's first target value. Units of the circle use the
            // second value and fall back to the first when there is none.
            ShowDamage(nodeDestroyable, skill.GetFirstTargetValue());

            TargetDestroyableSearch areaSearch = GetAreaSearch(info);
            if (areaSearch == null)
            {
                return;
            }

            AppendStep(new StepHUDGridRadiusNodeShow(areaSearch.GetNodes(), node => node.SetColor(ColorConstant.attackColor)));
            foreach (TargetDestroyableInfo areaTarget in areaSearch.GetTargets())
            {
                if (areaTarget.GetTarget() == nodeDestroyable)
                {
                    continue;
                }

                AppendStep(new StepHUDINodeSelect(areaTarget.GetTarget()));
                ShowDamage(areaTarget.GetTarget(), skill.GetSecondTargetValue() ?? skill.GetFirstTargetValue());
            }
        }

        /// <summary>
        /// The marks are hidden even for a unit that is not a main target; the circle cleanup below
        /// needs a cached info and search.
        /// </summary>
        private void HideTarget(INodeDestroyable nodeDestroyable)
        {
            AppendStep(new StepHUDINodeUnHover(nodeDestroyable));
            AppendStep(new StepHUDINodeUnAimTarget(nodeDestroyable));
            AppendStep(new StepHUDINodeTextInfoForceHide(nodeDestroyable));

            TargetDestroyableInfo info = GetTargetInfo(nodeDestroyable);
            TargetDestroyableSearch areaSearch = info != null ? GetAreaSearch(info) : null;
            if (areaSearch == null)
            {
                return;
            }

            AppendStep(new StepHUDGridRadiusNodeHide(areaSearch.GetNodes()));
            foreach (TargetDestroyableInfo areaTarget in areaSearch.GetTargets())
            {
                if (areaTarget.GetTarget() == nodeDestroyable)
                {
                    continue;
                }

                // A unit of the circle that is a main target itself keeps its main-target mark.
                if (!cachedTargetInfos.ContainsKey(areaTarget.GetTarget()))
                {
                    AppendStep(new StepHUDINodeUnSelect(areaTarget.GetTarget()));
                }
                AppendStep(new StepHUDINodeTextInfoForceHide(areaTarget.GetTarget()));
            }
        }

        /// <summary>
        /// The damage the unit would take, shown only when the skill deals damage.
        /// </summary>
        private void ShowDamage(INodeDestroyable nodeDestroyable, SkillBehaviourTargetInfoValue value)
        {
            // A skill whose damage type is NONE, or a missing value, shows no damage line.
            DamageConstant.DAMAGE_TYPE damageType = skill.GetDamageType();
            if (value == null || damageType == DamageConstant.DAMAGE_TYPE.NONE)
            {
                return;
            }

            ValueRangeInt damages = nodeDestroyable.GetPredictedDamages(damageType, value);
            AppendStep(new StepHUDINodeTextInfoShow(nodeDestroyable, -1)
                .SetLineDamage(nodeDestroyable.GetPredictedDamagesText(damages), damageType)
                .SetDead(nodeDestroyable.GetPredictedDeath(damages))
                .SetFriendlyFire(item.GetPlayer().Faction.Compare(nodeDestroyable.GetPlayer().Faction) == Faction.RELATION_TYPE.SAME));
        }

        /// <summary>
        /// Nothing is hidden before the first Search. lastNodeDestroyable is cleared here, but
        /// selectedTarget is left set.
        /// </summary>
        private void HideUI()
        {
            if (search == null)
            {
                return;
            }

            AppendStep(new StepUIMouseInfoHide());
            if (lastNodeDestroyable != null)
            {
                HideTarget(lastNodeDestroyable);
                lastNodeDestroyable = null;
            }

            if (selectedTarget != null)
            {
                HideTarget(selectedTarget);
            }

            HideMainTargets();
        }

        [CanBeNull]
        private TargetDestroyableInfo GetTargetInfo(INodeDestroyable nodeDestroyable)
        {
            if (nodeDestroyable == null)
            {
                return null;
            }

            TargetDestroyableInfo info;
            // TryGetValue leaves info null when the unit is not cached.
            cachedTargetInfos.TryGetValue(nodeDestroyable, out info);
            return info;
        }

        [CanBeNull]
        protected TargetDestroyableSearch GetAreaSearch(TargetDestroyableInfo info)
        {
            if (info == null)
            {
                return null;
            }

            TargetDestroyableSearch areaSearch;
            // Returns null when the skill has no circle info or the info is not the cached
            // instance.
            cachedAreaSearches.TryGetValue(info, out areaSearch);
            return areaSearch;
        }
    }
}

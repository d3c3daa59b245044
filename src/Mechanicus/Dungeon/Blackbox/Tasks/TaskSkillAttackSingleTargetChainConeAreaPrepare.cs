/*
 * Drives the targeting phase of a skill that hits one main target and then chains into a
 * cone-shaped area behind it, up to the point where the attack runs. Initialize reads the damage
 * values and runs Search, which finds the main targets and, for each one, a chain search whose
 * cone opens away from the caster; both results are cached. It then spawns a cone HUD object and
 * preselects the target closest to the camera. Activate wires mouse and gamepad input, so
 * hovering, shoulder buttons or the gamepad cursor move selectedTarget and append HUD steps that
 * show its damage preview and chain cone. Submitting or clicking stores the confirmed info in
 * targetDestroyableInfo and starts Attack, which builds the execute task from the main and chain
 * targets; Deactivate unhooks the input and hides all HUD state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using ZenveVik.PathFinding;
using ZenveVik.Utils;
using ZenveVik.Utils.Decals;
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
using ZenveVik.Utils.I2Localization;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
  #region Prepare
  public abstract class TaskSkillAttackSingleTargetChainConeAreaPrepare : TaskSkillAttackPrepare, ITaskInitializable
  {
    #region Fields & Properties
    #region Protected

    /// <summary>
    /// The confirmed main target, set only by SelectTarget. It is null until a valid target is
    /// chosen, and GetTask, AddTaskInfo and GetAttackableTargets read it when the attack is built.
    /// </summary>
    protected TargetDestroyableInfo targetDestroyableInfo;

    #endregion

    #region Private

    /// <summary>
    /// The last node reported by mouse hover. It can be a node that is not a valid main target, and
    /// it is kept so the next hover or HideUI can undo its HUD state.
    /// </summary>
    private INodeDestroyable lastNodeDestroyable;
    /// <summary>
    /// The currently highlighted main target, which is not yet confirmed. It is shared by the
    /// gamepad cursor, the shoulder-button cycling and submit, and it is null when nothing is
    /// highlighted.
    /// </summary>
    private INodeDestroyable selectedTarget;

    /// <summary>
    /// The main-target search, rebuilt by Search. Its node set has the caster's own grid nodes
    /// removed.
    /// </summary>
    private TargetDestroyableSearch search;
    /// <summary>
    /// A cone HUD object created in Initialize and reused for every chain preview, being toggled
    /// active rather than recreated. HideUI destroys it and sets it to null.
    /// </summary>
    private UnlitConeObject coneShape;

    /// <summary>
    /// Guards ShowMainTargets so that repeated calls do not append duplicate highlight steps.
    /// HideMainTargets clears it.
    /// </summary>
    private bool isShowingMainTarget;

    private DamageConstant.DAMAGE_TYPE damageType;
    private SkillBehaviourTargetInfoValue targetDamageValue;
    private SkillBehaviourTargetInfoValue targetDamageValueChain;

    /// <summary>
    /// Maps each valid main target to its search info. A node missing from this map is not a legal
    /// main target, which GetTargetInfo reports as null.
    /// </summary>
    private readonly Dictionary<INodeDestroyable, TargetDestroyableInfo> cachedTargetInfos =
      new Dictionary<INodeDestroyable, TargetDestroyableInfo>();

    /// <summary>
    /// Maps each main-target info to the chain search run from that target, keyed by the same info
    /// objects stored in cachedTargetInfos.
    /// </summary>
    private readonly Dictionary<TargetDestroyableInfo, TargetDestroyableSearch> cachedTargetInfosChain =
      new Dictionary<TargetDestroyableInfo, TargetDestroyableSearch>();

    #endregion
    #endregion


    #region Constructors
    protected TaskSkillAttackSingleTargetChainConeAreaPrepare()
    {
    }

    protected TaskSkillAttackSingleTargetChainConeAreaPrepare(
      INodeSkillable nodeSkillable,
      ISkill skill) : base(nodeSkillable, skill)
    {
    }
    #endregion


    #region ITask
    public override System.Collections.IEnumerator Execute()
    {
      yield return base.Execute();
    }
    #endregion


    #region ITaskInitializable
    /// <summary>
    /// Setup order matters here: the damage values must be set before any preview is shown, Search
    /// must run before the cone is used, and the cone must exist before ShowMainTargets and any
    /// later ShowAreaChain. On the first call search is still null, so HideUI appends nothing.
    /// </summary>
    System.Collections.IEnumerator ITaskInitializable.Initialize()
    {
      damageType = skill.GetDamageType();
      targetDamageValue = skill.GetFirstTargetValue();
      targetDamageValueChain = skill.GetSecondTargetValue();
      if (targetDamageValue != null)
      {
        // When the main-target value is the empty range 0..0, the main target previews the chain
        // value instead. For example, a first value of 0..0 and a chain value of 3..5 make the
        // main target show 3..5.
        if (targetDamageValue.GetValue().Min == 0 &&
            targetDamageValue.GetValue().Max == 0)
        {
          targetDamageValue = targetDamageValueChain;
        }
      }

      HideUI();
      Search();
      coneShape = UnityEngine.Object.Instantiate(
        AssetLibrary.Get<ShapeLibrary>().prefabConeArea,
        Vector3.zero,
        Quaternion.identity,
        HUDManager.HUDWorld.GetHud<HUDObject>(0).transform);
      // The cone stays hidden until ShowAreaChain places it for a highlighted target.
      coneShape.gameObject.SetActive(false);
      ShowMainTargets();
      TargetDestroyableInfo mainTarget = null;
      float distanceMainTarget = float.MaxValue;
      // Preselects the main target nearest to the camera container. For example, targets at
      // distances 12 and 7 select the one at 7; with no targets, selectedTarget stays null.
      foreach (TargetDestroyableInfo targetDestroyableInfo in search.GetTargets())
      {
        float distanceTarget =
          Vector3.Distance(targetDestroyableInfo.GetTarget().GetCenterPosition(),
            BattleManager.engine3D.containerCamera.transform.position);
        if (distanceTarget < distanceMainTarget)
        {
          distanceMainTarget = distanceTarget;
          mainTarget = targetDestroyableInfo;
        }
      }

      if (mainTarget != null)
      {
        selectedTarget = mainTarget.GetTarget();
      }
      yield break;
    }

    #endregion

    public void Search()
    {
      // The main-target cache, the chain cache and the selection are reset here. Chain searches are
      // added per target info, so the same info object must not be added twice.
      cachedTargetInfos.Clear();
      cachedTargetInfosChain.Clear();
      selectedTarget = null;
      // The main search uses the default target info of the skill, while each chain search below
      // uses target info 1.
      search = new TargetDestroyableSearch(item, skill.Get<SkillBehaviourTarget>().GetDefaultInfo());
      search.SearchTarget(true);
      // The caster's own cells are dropped from the highlighted node set, so the grid radius shown
      // by ShowMainTargets never colours the caster's footprint.
      foreach (GridNode gridNode in (item as INode).GetGridNodes())
      {
        search.GetNodes().Remove(gridNode);
      }

      foreach (TargetDestroyableInfo targetDestroyableInfo in search.GetTargets())
      {
        cachedTargetInfos.Add(targetDestroyableInfo.GetTarget(), targetDestroyableInfo);
        TargetDestroyableSearch chainTargetDestroyableSearch =
          new TargetDestroyableSearch(item, skill.Get<SkillBehaviourTarget>().GetInfo(1));
        // The chain search runs from the main target's position instead of from the caster's node,
        // hence the null origin node and the explicit origin and look-at point.
        chainTargetDestroyableSearch.SetDisableAggroMelee();
        // By default the main target is excluded from its own chain, so it cannot be hit twice.
        // Subclasses that return true let it be found by the chain search.
        if (ChainOnTheMainTarget() == false)
        {
          chainTargetDestroyableSearch.AddExcludedTarget(targetDestroyableInfo.GetTarget());
        }

        chainTargetDestroyableSearch.SetOriginNodeToNull();
        chainTargetDestroyableSearch.SetOrigin(targetDestroyableInfo.GetTarget().GetCenterPosition());
        // The look-at point is the target position extended by the caster-to-target vector, so the
        // cone opens directly away from the caster. For example, a caster at (0,0,0) and a target
        // at (2,0,0) give a look-at point of (4,0,0).
        chainTargetDestroyableSearch.SetLookAt(targetDestroyableInfo.GetTarget().GetCenterPosition() +
                                               (targetDestroyableInfo.GetTarget().GetCenterPosition() -
                                                item.GetCenterPosition()));
        chainTargetDestroyableSearch.SearchTarget(true);
        cachedTargetInfosChain.Add(targetDestroyableInfo, chainTargetDestroyableSearch);
      }
    }

    /// <summary>
    /// Hook for subclasses: returning true keeps the main target in the chain search and skips its
    /// separate damage preview in ShowTarget.
    /// </summary>
    protected virtual bool ChainOnTheMainTarget()
    {
      return false;
    }

    public override void Activate()
    {
      base.Activate();
      // Puts the skill-attack game context on sub-layer 1. Deactivate replaces it with
      // GameContextNone on the same layer.
      AppendStep(
        new StepGameContext(
          GameContext<GameContextBattleSkillAttackSingleTargetChainConeArea>.Instance,
          GameContextSystem.INDEX.SUB1));
      // Each subscription here has a matching unsubscription in Deactivate. Keeping the two lists
      // in step prevents handlers from firing twice or after the task has ended.
      ControllerManager.OnControllerTypeChange += OnControllerTypeChange;
      // Called once by hand, so the HUD matches the controller that is already active when the
      // task starts.
      OnControllerTypeChange(ControllerManager.GetControllerType());
      InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit += OnSubmit;
      InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown += OnDown;
      InputManager.Get<InputContextControlSkill, InputInterpreterGamepadCamera>().OnGridNodeUpdate +=
        OnGamepadGridNodeUpdate;
      InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnHovered += OnHovered;
      InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnSelected += OnSelected;
      // Simulates a left-shoulder press, so PrevTarget runs once at activation. It moves to the
      // entry before the current selection, wrapping around, and centres the camera on it; with
      // one target or none it does nothing.
      OnDown(ControllerManager.CONTROLLER_MAPPING.LEFT_SHOULDER_1);
      // Interaction subtasks are switched off while targeting is active.
      BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
    }

    public override void Deactivate()
    {
      base.Deactivate();
      // Restores the empty game context on the same sub-layer set by Activate.
      AppendStep(
        new StepGameContext(GameContext<GameContextNone>.Instance, GameContextSystem.INDEX.SUB1));
      ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;
      InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnSubmit -= OnSubmit;
      InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown -= OnDown;
      InputManager.Get<InputContextControlSkill, InputInterpreterGamepadCamera>().OnGridNodeUpdate -=
        OnGamepadGridNodeUpdate;
      InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnHovered -= OnHovered;
      InputManager.Get<InputContextControlSkill, InputInterpreterINodeDestroyable>().OnSelected -= OnSelected;
      HideUI();
      AppendStep(new StepUIErrorMessageHide());
    }

    /// <summary>
    /// Gamepad cursor handler. It finds the main target whose cells contain the given grid node; if
    /// that target is already selected it returns early, so no HUD steps repeat. Otherwise it
    /// clears the old target's visuals and chain, then shows the new one, or shows all main targets
    /// when the node holds none.
    /// </summary>
    private void OnGamepadGridNodeUpdate(GridNode gridNode)
    {
      INodeDestroyable lastSelected = null;
      foreach (TargetDestroyableInfo targetDestroyableInfo in search.GetTargets())
      {
        // Only main targets from search are tested, so a cursor over an unavailable enemy counts
        // as no target.
        if (((INode) targetDestroyableInfo.GetTarget()).GetGridNodes().Contains(gridNode) == false)
        {
          continue;
        }

        lastSelected = targetDestroyableInfo.GetTarget();
        break;
      }

      if (lastSelected != null && lastSelected == selectedTarget)
      {
        return;
      }

      if (selectedTarget != null)
      {
        AppendStep(new StepHUDINodeUnAimTarget(item));
        AppendStep(new StepHUDINodeUnHover(selectedTarget));
        AppendStep(new StepHUDINodeUnSelect(selectedTarget));
        AppendStep(new StepHUDINodeUnAimTarget(selectedTarget));
        AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
        TargetDestroyableInfo selectedTargetInfo = GetTargetInfo(selectedTarget);
        if (selectedTargetInfo != null)
        {
          HideAreaChain(GetTargetSearchChain(selectedTargetInfo));
        }
      }

      if (lastSelected != null)
      {
        selectedTarget = lastSelected;
        ShowTarget(lastSelected);
      }
      else
      {
        selectedTarget = null;
        ShowMainTargets();
      }
    }


    /// <summary>
    /// On a switch to mouse or keyboard, the gamepad highlight and chain preview are cleared, but
    /// selectedTarget itself is kept. On a switch to gamepad, the selection is shown again with the
    /// camera centred on it, or an error message appears when there is nothing to select.
    /// </summary>
    private void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
    {
      if (type != ControllerManager.CONTROLLER_TYPE.GAMEPAD)
      {
        #region Both mouse & keyboard

        if (selectedTarget != null)
        {
          AppendStep(new StepHUDINodeUnAimTarget(item));
          AppendStep(new StepHUDINodeUnHover(selectedTarget));
          AppendStep(new StepHUDINodeUnSelect(selectedTarget));
          AppendStep(new StepHUDINodeUnAimTarget(selectedTarget));
          AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
          TargetDestroyableInfo selectedTargetInfo = GetTargetInfo(selectedTarget);
          if (selectedTargetInfo != null)
          {
            HideAreaChain(GetTargetSearchChain(selectedTargetInfo));
          }
        }

        AppendStep(new StepUIErrorMessageHide());

        #endregion
      }
      else
      {
        #region Gamepad

        if (type == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
        {
          ShowTarget(selectedTarget, true);
          if (selectedTarget == null)
          {
            AppendStep(new StepUIErrorMessageShow(ScriptLocalization.UI.ErrorNoAvailableTarget));
          }
        }

        #endregion
      }
    }

    /// <summary>
    /// Highlights every main target and the enemy-coloured grid radius. Each out-of-range target
    /// also gets a distance display, measured with the battle distance from caster to target.
    /// </summary>
    private void ShowMainTargets()
    {
      if (isShowingMainTarget)
      {
        return;
      }

      isShowingMainTarget = true;

      foreach (TargetDestroyableInfo targetTargetDestroyableInfo in search.GetTargets())
      {
        AppendStep(new StepHUDINodeSelect(targetTargetDestroyableInfo.GetTarget()));
      }

      if (search != null)
      {
        AppendStep(
          new StepHUDGridRadiusNodeShow(search.GetNodes(),
            node => { node.SetColor(ColorConstant.gridNodeEnemyColor); }));
      }

      foreach (ITargetUnavailable<INodeSkillable, INodeDestroyable> unavailableTarget in
        search.GetUnavailableTargets())
      {
        if (unavailableTarget is TargetUnavailableOutOfRange<INodeSkillable, INodeDestroyable>)
        {
          AppendStep(
            new StepHUDINodeDestroyableFOVDistanceShow(
              unavailableTarget.Target,
              BattleGameplayConfig.GetDistance(item.GetCenterPosition(), unavailableTarget.Target.GetCenterPosition()),
              false));
        }
      }
    }

    /// <summary>
    /// Undoes ShowMainTargets and the hover visuals of unavailable targets. The HUD keys built from
    /// GetHashCode plus "StartBlocked", "Blocked" and "EndBlocked" must match those used in
    /// OnHovered, or the drawn lines and markers would remain.
    /// </summary>
    private void HideMainTargets()
    {
      isShowingMainTarget = false;
      AppendStep(new StepHUDINodeUnAimTarget(item));

      foreach (TargetDestroyableInfo targetTargetDestroyableInfo in search.GetTargets())
      {
        AppendStep(new StepHUDINodeUnSelect(targetTargetDestroyableInfo.GetTarget()));
        AppendStep(new StepHUDINodeUnAimTarget(targetTargetDestroyableInfo.GetTarget()));
      }

      if (search != null)
      {
        AppendStep(new StepHUDGridRadiusNodeHide(search.GetNodes()));
      }

      foreach (TargetDestroyableInfo targetDestroyableInfo in search.GetTargets())
      {
        AppendStep(new StepHUDINodeDestroyableFOVDistanceHide(targetDestroyableInfo.GetTarget()));
      }

      foreach (ITargetUnavailable<INodeSkillable, INodeDestroyable> unavailableTarget in
        search.GetUnavailableTargets())
      {
        if (unavailableTarget is TargetUnavailableOutOfRange<INodeSkillable, INodeDestroyable>)
        {
          AppendStep(new StepHUDINodeDestroyableFOVDistanceHide(unavailableTarget.Target));
        }

        TargetUnavailableNoLineOfSight<INodeSkillable, INodeDestroyable>
          unavailableNoLineOfSight =
            unavailableTarget as
              TargetUnavailableNoLineOfSight<INodeSkillable,
                INodeDestroyable>;
        if (unavailableNoLineOfSight != null)
        {
          AppendStep(
            new StepHUDLineHide(
              unavailableTarget.GetHashCode() + "StartBlocked"));
          AppendStep(
            new StepHUDObjectHide(
              unavailableTarget.GetHashCode() + "Blocked"));
          AppendStep(
            new StepHUDLineHide(
              unavailableTarget.GetHashCode() + "EndBlocked"));
        }

        TargetUnavailableOutOfRange<INodeSkillable, INodeDestroyable>
          unavailableOutOfRange =
            unavailableTarget as
              TargetUnavailableOutOfRange<INodeSkillable,
                INodeDestroyable>;
        if (unavailableOutOfRange != null)
        {
          AppendStep(new StepHUDINodeTextInfoForceHide(unavailableTarget.Target));
        }
      }
    }

    /// <summary>
    /// Left shoulder steps back and right shoulder steps forward through the main targets; any
    /// other button is ignored.
    /// </summary>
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
    /// Finds the index of the current selection and steps back one, wrapping around. For example,
    /// with 3 targets and the selection at index 0, the index becomes -1 and wraps to 2. If the
    /// selection is null or not in the list, the index stays 0 and the first target is picked.
    /// </summary>
    private void PrevTarget()
    {
      if (search.GetTargets().Count <= 1)
      {
        return;
      }

      int indexSelectedTarget = 0;
      for (int i = 0; i < search.GetTargets().Count; i++)
      {
        TargetDestroyableInfo targetDestroyableInfo = search.GetTargets()[i];
        if (targetDestroyableInfo.GetTarget() != selectedTarget)
        {
          continue;
        }

        indexSelectedTarget = i - 1;
        break;
      }

      if (indexSelectedTarget < 0)
      {
        indexSelectedTarget = search.GetTargets().Count - 1;
      }

      if (selectedTarget != null)
      {
        AppendStep(new StepHUDINodeUnAimTarget(item));
        AppendStep(new StepHUDINodeUnHover(selectedTarget));
        AppendStep(new StepHUDINodeUnSelect(selectedTarget));
        AppendStep(new StepHUDINodeUnAimTarget(selectedTarget));
        AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
        TargetDestroyableInfo selectedTargetInfo = GetTargetInfo(selectedTarget);
        if (selectedTargetInfo != null)
        {
          HideAreaChain(GetTargetSearchChain(selectedTargetInfo));
        }
      }

      // The new selection is shown with the camera centred on it.
      selectedTarget = search.GetTargets()[indexSelectedTarget].GetTarget();
      ShowTarget(search.GetTargets()[indexSelectedTarget].GetTarget(), true);
    }

    /// <summary>
    /// Steps forward one, wrapping around. For example, with 3 targets and the selection at index
    /// 2, the index becomes 3 and wraps to 0. If the selection is not found, the index stays 0.
    /// </summary>
    private void NextTarget()
    {
      if (search.GetTargets().Count <= 1)
      {
        return;
      }

      int indexSelectedTarget = 0;
      for (int i = 0; i < search.GetTargets().Count; i++)
      {
        TargetDestroyableInfo targetDestroyableInfo = search.GetTargets()[i];
        if (targetDestroyableInfo.GetTarget() != selectedTarget)
        {
          continue;
        }

        indexSelectedTarget = i + 1;
        break;
      }

      if (indexSelectedTarget >= search.GetTargets().Count)
      {
        indexSelectedTarget = 0;
      }

      if (selectedTarget != null)
      {
        AppendStep(new StepHUDINodeUnAimTarget(item));
        AppendStep(new StepHUDINodeUnHover(selectedTarget));
        AppendStep(new StepHUDINodeUnSelect(selectedTarget));
        AppendStep(new StepHUDINodeUnAimTarget(selectedTarget));
        AppendStep(new StepHUDINodeTextInfoForceHide(selectedTarget));
        TargetDestroyableInfo selectedTargetInfo = GetTargetInfo(selectedTarget);
        if (selectedTargetInfo != null)
        {
          HideAreaChain(GetTargetSearchChain(selectedTargetInfo));
        }
      }

      selectedTarget = search.GetTargets()[indexSelectedTarget].GetTarget();
      ShowTarget(search.GetTargets()[indexSelectedTarget].GetTarget(), true);
    }

    /// <summary>
    /// Gamepad confirm: with no highlighted target only the error step is added; otherwise the
    /// highlighted target goes through Select.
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
    /// Mouse confirm; ignored while a gamepad is the active controller, since submit handles that
    /// path.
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
    /// Confirms a target: its hover and aim visuals are cleared, and it is then looked up among the
    /// main targets. The attack starts only when the node is a valid main target and the skill
    /// behaviour reports it can execute; otherwise an error step is added. A selection sound plays
    /// before the attack routine begins.
    /// </summary>
    private void Select(INodeDestroyable nodeDestroyable)
    {
      if (nodeDestroyable != null)
      {
        AppendStep(new StepHUDINodeUnHover(nodeDestroyable));
        AppendStep(new StepHUDINodeUnAimTarget(nodeDestroyable));
      }

      SelectTarget(nodeDestroyable);
      if (targetDestroyableInfo == null)
      {
        AddStepError();
        return;
      }

      if (skill.GetBehaviourTask().IsAttackExecutable() == false)
      {
        AddStepError();
        return;
      }

      FmodExtensions.SafePlayOneShotAttached(Camera.main.gameObject, "event:/UI/M_UI_EnemySelection");
      StartBlackboxRoutine(Attack());
    }

    /// <summary>
    /// Stores the cached info for the node. The result is null when the node is not among the main
    /// targets.
    /// </summary>
    public void SelectTarget(INodeDestroyable nodeDestroyable)
    {
      targetDestroyableInfo = GetTargetInfo(nodeDestroyable);
    }

    /// <summary>
    /// Clears every preview this task can have drawn: the main targets, all chain areas, the hover
    /// state and the selection. It then destroys the cone object, so a later ShowAreaChain needs a
    /// fresh Initialize. It does nothing before the first Search.
    /// </summary>
    private void HideUI()
    {
      if (search == null)
      {
        return;
      }

      AppendStep(new StepUIMouseInfoHide());

      HideMainTargets();
      foreach (TargetDestroyableSearch chainSearch in cachedTargetInfosChain.Values)
      {
        HideAreaChain(chainSearch);
      }

      AppendStep(new StepHUDINodeUnAimTarget(item));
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

      if (coneShape != null)
      {
        UnityEngine.Object.Destroy(coneShape.gameObject);
        coneShape = null;
      }
    }

    /// <summary>
    /// Mouse hover handler, ignored on gamepad. It first undoes all HUD state of the previously
    /// hovered node, including its blocked line or out-of-range text, then restores the main-target
    /// overview before applying the new hover.
    /// </summary>
    private void OnHovered(INodeDestroyable nodeDestroyable)
    {
      if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
      {
        return;
      }

      #region Undo last hovered

      if (lastNodeDestroyable != null)
      {
        AppendStep(new StepHUDINodeUnAimTarget(item));
        AppendStep(new StepHUDINodeUnHover(lastNodeDestroyable));
        AppendStep(new StepHUDINodeUnSelect(lastNodeDestroyable));
        AppendStep(new StepHUDINodeUnAimTarget(lastNodeDestroyable));
        AppendStep(new StepHUDINodeTextInfoForceHide(lastNodeDestroyable));
        TargetDestroyableInfo lastTargetInfo = GetTargetInfo(lastNodeDestroyable);
        if (lastTargetInfo != null)
        {
          HideAreaChain(GetTargetSearchChain(lastTargetInfo));
        }

        foreach (ITargetUnavailable<INodeSkillable, INodeDestroyable> unavailableTarget in
          search.GetUnavailableTargets())
        {
          if (unavailableTarget.Target != lastNodeDestroyable)
          {
            continue;
          }

          TargetUnavailableNoLineOfSight<INodeSkillable, INodeDestroyable>
            unavailableNoLineOfSight =
              unavailableTarget as
                TargetUnavailableNoLineOfSight<INodeSkillable,
                  INodeDestroyable>;
          if (unavailableNoLineOfSight != null)
          {
            AppendStep(
              new StepHUDLineHide(
                unavailableTarget.GetHashCode() + "StartBlocked"));
            AppendStep(
              new StepHUDObjectHide(
                unavailableTarget.GetHashCode() + "Blocked"));
            AppendStep(
              new StepHUDLineHide(
                unavailableTarget.GetHashCode() + "EndBlocked"));
          }

          TargetUnavailableOutOfRange<INodeSkillable, INodeDestroyable>
            unavailableOutOfRange =
              unavailableTarget as
                TargetUnavailableOutOfRange<INodeSkillable,
                  INodeDestroyable>;
          if (unavailableOutOfRange != null)
          {
            AppendStep(new StepHUDINodeTextInfoForceHide(unavailableTarget.Target));
          }
        }
      }

      #endregion

      ShowMainTargets();
      // The node is recorded even when null, so a hover that leaves all targets clears the undo
      // state above.
      lastNodeDestroyable = nodeDestroyable;
      if (nodeDestroyable == null)
      {
        return;
      }

      // For an unavailable target, the reason is shown: with no line of sight, a red line runs
      // from the start to the hit point, a blocked marker sits at the hit point and a blue line
      // runs on to the end; when out of range, an out-of-range text is shown.
      foreach (ITargetUnavailable<INodeSkillable, INodeDestroyable> unavailableTarget in
        search.GetUnavailableTargets())
      {
        if (unavailableTarget.Target != lastNodeDestroyable)
        {
          continue;
        }

        TargetUnavailableNoLineOfSight<INodeSkillable, INodeDestroyable>
          unavailableNoLineOfSight =
            unavailableTarget as
              TargetUnavailableNoLineOfSight<INodeSkillable,
                INodeDestroyable>;
        if (unavailableNoLineOfSight != null)
        {
          AppendStep(
            new StepHUDLineDraw(
              unavailableTarget.GetHashCode() + "StartBlocked",
              new List<Vector3>() {unavailableNoLineOfSight.startPosition, unavailableNoLineOfSight.hit.point},
              Color.red, 4f,
              Vector3.zero,
              AssetLibrary.Get<HUDLibrary>().matAreaLine));
          AppendStep(
            new StepHUDObjectShow(
              unavailableTarget.GetHashCode() + "Blocked",
              AssetLibrary.Get<HUDLibrary>().prefabHUDBlocked,
              unavailableNoLineOfSight.hit.point,
              unavailableNoLineOfSight.hit.point,
              Vector3.one));
          AppendStep(
            new StepHUDLineDraw(
              unavailableTarget.GetHashCode() + "EndBlocked",
              new List<Vector3>() {unavailableNoLineOfSight.hit.point, unavailableNoLineOfSight.endPosition},
              Color.blue, 4f,
              Vector3.zero,
              AssetLibrary.Get<HUDLibrary>().matAreaLine));
        }

        TargetUnavailableOutOfRange<INodeSkillable, INodeDestroyable>
          unavailableOutOfRange =
            unavailableTarget as
              TargetUnavailableOutOfRange<INodeSkillable,
                INodeDestroyable>;
        if (unavailableOutOfRange != null)
        {
          AppendStep(
            new StepHUDINodeTextInfoShow(unavailableTarget.Target, -1)
              .SetLine1(
                I2LocalizationManager.Format(ScriptLocalization.HUD.OutOfRange, new object[0]),
                Color.white));
        }
      }

      // No camera move on mouse hover. If the node is not a valid main target, ShowTarget returns
      // without re-showing main targets, since they were shown above.
      ShowTarget(lastNodeDestroyable, false, false);
    }

    /// <summary>
    /// Shows one main target's preview: it optionally centres the camera at once, hides the
    /// main-target overview, and then hovers, selects and aims at the target before drawing its
    /// chain. For a null node or a node outside the main targets, it falls back to the overview
    /// when showMainTarget is true.
    /// </summary>
    private void ShowTarget(INodeDestroyable nodeDestroyable, bool center = false, bool showMainTarget = true)
    {
      if (nodeDestroyable == null)
      {
        if (showMainTarget)
        {
          ShowMainTargets();
        }
        return;
      }

      TargetDestroyableInfo targetInfo = GetTargetInfo(nodeDestroyable);
      if (targetInfo == null)
      {
        if (showMainTarget)
        {
          ShowMainTargets();
        }
        return;
      }

      if (center)
      {
        AppendStep(
          new StepCameraCenter(BattleManager.engine3D.containerCamera, nodeDestroyable.GetCenterPosition(), 0, 20,
            InputInterpreterGamepadCamera.ResetVirtualPosition).SetInstant());
      }

      HideMainTargets();
      AppendStep(new StepHUDINodeHover(nodeDestroyable));
      AppendStep(new StepHUDINodeSelect(nodeDestroyable));
      AppendStep(
        new StepHUDINodeAimTarget(item, item.GetCenterPosition(), targetInfo.GetTarget().GetCenterPosition(), 1f));

      // When the chain includes the main target, its damage preview comes from ShowAreaChain with
      // the chain value, so no separate main-target preview is built here.
      if (ChainOnTheMainTarget() == false)
      {
        if (targetDamageValue != null && damageType != DamageConstant.DAMAGE_TYPE.NONE)
        {
          // The preview is skipped when there is no damage value or the damage type is NONE.
          // Friendly fire is flagged when the caster's faction compares as SAME to the target's
          // faction.
          ValueRangeInt predictedDamage = nodeDestroyable.GetPredictedDamages(damageType, targetDamageValue);
          StepHUDINodeTextInfoShow stepHUDINodeTextInfoShow = new
              StepHUDINodeTextInfoShow(nodeDestroyable, -1)
            .SetLineDamage(
              nodeDestroyable.GetPredictedDamagesText(predictedDamage),
              damageType)
            .SetDead(nodeDestroyable.GetPredictedDeath(predictedDamage))
            .SetFriendlyFire(
              item.GetPlayer().Faction.Compare(nodeDestroyable.GetPlayer().Faction) ==
              Faction.RELATION_TYPE.SAME);
          if (item.IsIgnoringArmor(skill, damageType))
          {
            stepHUDINodeTextInfoShow.SetLine(ScriptLocalization.HUD.IgnoreArmor, Color.white);
          }

          if (item.GetBreakingArmor(skill, out int min, out int max))
          {
            stepHUDINodeTextInfoShow.SetLine(
              I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Break_Armors, new object[] {min, max}),
              Color.white);
          }

          AppendStep(stepHUDINodeTextInfoShow);
        }
      }

      ShowAreaChain(targetInfo);
    }

    /// <summary>
    /// Draws a main target's chain: each chain target is selected, aimed at from the main target
    /// and given a chain-damage preview. The chain grid nodes are coloured and the cone is placed
    /// on the search origin. It needs coneShape to exist, so it works only between Initialize and
    /// HideUI.
    /// </summary>
    private void ShowAreaChain(TargetDestroyableInfo mainTarget)
    {
      TargetDestroyableSearch chainSearch = GetTargetSearchChain(mainTarget);
      if (chainSearch == null)
      {
        return;
      }

      foreach (TargetDestroyableInfo targetTargetDestroyableInfo in chainSearch.GetTargets())
      {
        AppendStep(new StepHUDINodeSelect(targetTargetDestroyableInfo.GetTarget()));
        AppendStep(
          new StepHUDINodeAimTarget(targetTargetDestroyableInfo.GetTarget(), mainTarget.GetTarget().GetCenterPosition(),
            targetTargetDestroyableInfo.GetTarget().GetCenterPosition(), 1f));

        if (targetDamageValueChain != null && damageType != DamageConstant.DAMAGE_TYPE.NONE)
        {
          ValueRangeInt predictedDamage =
            targetTargetDestroyableInfo.GetTarget().GetPredictedDamages(damageType, targetDamageValueChain);
          StepHUDINodeTextInfoShow stepHUDINodeTextInfoShow = new
              StepHUDINodeTextInfoShow(targetTargetDestroyableInfo.GetTarget(), -1)
            .SetLineDamage(
              targetTargetDestroyableInfo.GetTarget().GetPredictedDamagesText(predictedDamage),
              damageType)
            .SetDead(targetTargetDestroyableInfo.GetTarget().GetPredictedDeath(predictedDamage))
            .SetFriendlyFire(
              item.GetPlayer().Faction.Compare(targetTargetDestroyableInfo.GetTarget().GetPlayer().Faction) ==
              Faction.RELATION_TYPE.SAME);
          if (item.IsIgnoringArmor(skill, damageType))
          {
            stepHUDINodeTextInfoShow.SetLine(ScriptLocalization.HUD.IgnoreArmor, Color.white);
          }

          if (item.GetBreakingArmor(skill, out int min, out int max))
          {
            stepHUDINodeTextInfoShow.SetLine(
              I2LocalizationManager.Format(ScriptLocalization.Effects.HUD_Break_Armors, new object[] {min, max}),
              Color.white);
          }

          AppendStep(stepHUDINodeTextInfoShow);
        }
      }

      AppendStep(
        new StepHUDGridRadiusNodeShow(chainSearch.GetNodes(),
          node => { node.SetColor(ColorConstant.gridNodeEnemyColor); }));

      coneShape.gameObject.SetActive(true);
      coneShape.transform.position = chainSearch.GetOrigin();
      coneShape.transform.LookAt(chainSearch.GetLookAt(), Vector3.up);
      // The cone is turned 90 degrees about Y after LookAt, so the prefab's geometry lines up with
      // the look direction.
      coneShape.transform.localEulerAngles = new Vector3(
        coneShape.transform.localEulerAngles.x,
        coneShape.transform.localEulerAngles.y - 90, coneShape.transform.localEulerAngles.z);
      // Target info 1 is expected to carry an AreaRangeCone, the same info Search used for the
      // chain searches.
      AreaRangeCone areaRangeCone = skill.Get<SkillBehaviourTarget>().GetInfo(1).GetAreaRange() as AreaRangeCone;
      coneShape.SetAngle(areaRangeCone.GetAngle());
      // Height is the span of the Y constraint, for example min -1 and max 3 give 4; without a
      // constraint a fixed 10 is used. Length is twice the range maximum, so a maximum of 5 gives
      // 10.
      if (areaRangeCone.HasYConstraint())
      {
        coneShape.SetHeight(areaRangeCone.GetYConstraint().Max - areaRangeCone.GetYConstraint().Min);
      }
      else
      {
        coneShape.SetHeight(10f);
      }
      coneShape.SetLength(areaRangeCone.GetRange().Max * 2);
    }

    /// <summary>
    /// Undoes ShowAreaChain for one chain search and hides the cone without destroying it, so it
    /// can be reused for the next target. A null search is ignored.
    /// </summary>
    private void HideAreaChain(TargetDestroyableSearch chainSearch)
    {
      if (chainSearch == null)
      {
        return;
      }

      AppendStep(new StepHUDGridRadiusNodeHide(chainSearch.GetNodes()));

      foreach (TargetDestroyableInfo targetTargetDestroyableInfo in chainSearch.GetTargets())
      {
        AppendStep(new StepHUDINodeUnSelect(targetTargetDestroyableInfo.GetTarget()));
        AppendStep(new StepHUDINodeDestroyableFOVDistanceHide(targetTargetDestroyableInfo.GetTarget()));
        AppendStep(new StepHUDINodeUnAimTarget(targetTargetDestroyableInfo.GetTarget()));
        AppendStep(new StepHUDINodeTextInfoForceHide(targetTargetDestroyableInfo.GetTarget()));
      }

      if (coneShape != null)
      {
        coneShape.gameObject.SetActive(false);
      }
    }

    /// <summary>
    /// The attack task finishes before the skill-end task runs, so the skill ends only after its
    /// hits are executed.
    /// </summary>
    private System.Collections.IEnumerator Attack()
    {
      ITaskNodeSkillableSkillAttack task = GetTask(skill);
      yield return Execute(task);
      yield return Execute(new TaskINodeSkillableSkillEnd(item, skill));
    }

    /// <summary>
    /// Gets the execute task from the skill behaviour, adds every attackable target to it and then
    /// lets AddTaskInfo attach extra data. It relies on targetDestroyableInfo having been set by
    /// Select.
    /// </summary>
    public ITaskNodeSkillableSkillAttack GetTask(ISkill skillAttackExecutable)
    {
      ITaskNodeSkillableSkillAttack iTask = skillAttackExecutable.GetBehaviourTask().GetTaskAttackExecute();
      foreach (TargetDestroyableInfo targetDestroyableInfo in GetAttackableTargets())
      {
        iTask.AddTargetInfo(targetDestroyableInfo);
      }

      AddTaskInfo(iTask);
      return iTask;
    }

    /// <summary>
    /// The base version expects the execute task to be a
    /// TaskSkillAttackSingleTargetChainConeAreaExecute, and hands it the chain search of the
    /// confirmed target.
    /// </summary>
    protected virtual void AddTaskInfo(ITaskNodeSkillableSkillAttack task)
    {
      TaskSkillAttackSingleTargetChainConeAreaExecute taskSkillAttackSingleTargetChainConeAreaExecute =
        task as TaskSkillAttackSingleTargetChainConeAreaExecute;
      taskSkillAttackSingleTargetChainConeAreaExecute.SetSearch(GetTargetSearchChain(targetDestroyableInfo));
    }

    /// <summary>
    /// Yields the main target first, then each chain target. The main target is skipped if it
    /// appears in the chain, for example when ChainOnTheMainTarget allows it, so it is never added
    /// twice. A missing chain search yields the main target alone.
    /// </summary>
    protected virtual IEnumerable<TargetDestroyableInfo> GetAttackableTargets()
    {
      yield return targetDestroyableInfo;
      TargetDestroyableSearch chainSearch = GetTargetSearchChain(targetDestroyableInfo);
      if (chainSearch == null)
      {
        yield break;
      }

      foreach (TargetDestroyableInfo targetChained in chainSearch.GetTargets())
      {
        if (targetChained.GetTarget() == targetDestroyableInfo.GetTarget())
        {
          continue;
        }

        yield return targetChained;
      }
    }

    /// <summary>
    /// Returns null when the node is not among the cached main targets.
    /// </summary>
    [CanBeNull]
    private TargetDestroyableInfo GetTargetInfo(INodeDestroyable nodeDestroyable)
    {
      cachedTargetInfos.TryGetValue(nodeDestroyable, out TargetDestroyableInfo targetInfo);
      return targetInfo;
    }

    /// <summary>
    /// Returns null for a null info or for an info that has no cached chain search.
    /// </summary>
    protected TargetDestroyableSearch GetTargetSearchChain(TargetDestroyableInfo targetInfo)
    {
      if (targetInfo == null)
      {
        return null;
      }

      cachedTargetInfosChain.TryGetValue(targetInfo, out TargetDestroyableSearch chainSearch);
      return chainSearch;
    }
  }
  #endregion
}

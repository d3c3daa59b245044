/*
 * Drives the skill bar, the initiative bar and the gamepad shortcuts for the controlled node
 * during its turn, by turning input events into queued steps and task switches. Activate
 * subscribes the same handler set to both the unit-control and skill-control input contexts, and
 * Deactivate removes them again. The handlers queue steps through AppendStep, push or pop
 * game-context layers for the two bars, and restart the blackbox routine with either a skill's
 * prepare or execute task or a fresh default control task. Execute must run before any hover
 * handler, because it creates the two highlight VFX that the hover code moves, shows and hides.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using ZenveVik.Utils.YieldInstruction;
using I2.Loc;
using JetBrains.Annotations;
using Mechanicus.Contexts;
using Mechanicus.Data.Constants;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.UI;
using Mechanicus.Dungeon.Vfxs;
using UnityEngine;
using ControllerManager = Mechanicus.Dungeon.Data.Libraries.ControllerManager;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    /// <summary>
    /// Runs as a UI subtask that the blackbox manager can hold next to other subtasks through
    /// ITaskSubMultiple.
    /// </summary>
    public class TaskINodeControllableUiSkillCore : TaskINodeControllableUiSkill, ITaskSubMultiple
    {
        #region Variables
        /// <summary>
        /// Node currently highlighted from a timeline hover, or null when nothing is highlighted.
        /// TurnEntityUnHover checks it first, so a hide with nothing hovered does nothing.
        /// </summary>
        private INodeControllable lastNodeTurnEntityHover;
        /// <summary>
        /// Static, so it holds the selection sound started by any instance. The next prepare or
        /// execute click in any instance stops it before starting a new one.
        /// </summary>
        private static ZenveVik.Utils.Fmod.FmodEventInstance lastPreparedSound;
        /// <summary>
        /// Highlight used for nodes where IsMechanicus() is false. It is created in Execute and
        /// stays hidden until a hover.
        /// </summary>
        private VFX vfxTurnEntityHoverRed;
        /// <summary>
        /// Highlight used for nodes where IsMechanicus() is true. It is created and hidden together
        /// with the red one.
        /// </summary>
        private VFX vfxTurnEntityHoverBlue;
        #endregion

        #region Ctor(s)
        public TaskINodeControllableUiSkillCore([NotNull] INodeControllable nodeControllable) : base(nodeControllable)
        {
        }
        #endregion

        #region TaskINodeControllableUiSkill overrides
        /// <summary>
        /// Takes the two grid highlights from the VFX library and deactivates them at once, so
        /// neither shows before a hover. It ends without waiting a frame.
        /// </summary>
        public override IEnumerator Execute()
        {
            vfxTurnEntityHoverRed = VFXManager.Get<VFX>(AssetLibrary.Get<VFXLibrary>().highlightGridNodeRed);
            vfxTurnEntityHoverRed.gameObject.SetActive(false);
            vfxTurnEntityHoverBlue = VFXManager.Get<VFX>(AssetLibrary.Get<VFXLibrary>().highlightGridNodeBlue);
            vfxTurnEntityHoverBlue.gameObject.SetActive(false);
            yield break;
        }
        #endregion

        #region ITaskActive implementation
        /// <summary>
        /// Every handler is registered on both InputContextControlUnit and
        /// InputContextControlSkill, so it fires in whichever of the two contexts is current. Each
        /// += here needs a matching -= in Deactivate; otherwise the handler stays attached and runs
        /// twice after the next Activate.
        /// </summary>
        void ITaskActive.Activate()
        {
            ControllerManager.OnControllerTypeChange += OnControllerTypeChange;

            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnGamepadSkillBarToggle += OnGamepadSkillBarToggle;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnTimelineTurnEntityPointerEnter += OnTimelineTurnEntityPointerEnter;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnTimelineTurnEntityPointerExit += OnTimelineTurnEntityPointerExit;

            // ACTIONS SKILL
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnSkillPointerEnter += OnBtnSkillPointerEnter;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnSkillPointerExit += OnBtnSkillPointerExit;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnSkillPrepareClicked += OnBtnSkillPrepareClicked;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnSkillExecuteClicked += OnBtnSkillExecuteClicked;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnActionSkill += OnActionSkill;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnCancel += OnCancel;

            InputManager.Get<InputContextControlUnit, InputInterpreterGamepad>().OnCancel += OnGamepadCancel;
            InputManager.Get<InputContextControlUnit, InputInterpreterGamepad>().OnDown += OnGamepadDown;
            InputManager.Get<InputContextControlUnit, InputInterpreterGamepad>().OnUp += OnGamepadUp;

            // ACTIONS SKILL
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnGamepadSkillBarToggle += OnGamepadSkillBarToggle;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnTimelineTurnEntityPointerEnter += OnTimelineTurnEntityPointerEnter;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnTimelineTurnEntityPointerExit += OnTimelineTurnEntityPointerExit;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnSkillPointerEnter += OnBtnSkillPointerEnter;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnSkillPointerExit += OnBtnSkillPointerExit;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnSkillPrepareClicked += OnBtnSkillPrepareClicked;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnSkillExecuteClicked += OnBtnSkillExecuteClicked;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnActionSkill += OnActionSkill;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnCancel += OnCancel;

            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnCancel += OnGamepadCancel;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown += OnGamepadDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnUp += OnGamepadUp;


            
            //First assault tutorial
            if(BattleManager.room.roomData == AssetLibrary.Get<StoryLibrary>().tutorialFirstFight){
                // Only in the first tutorial fight: the buttons of the controlled node's
                // executable skills start shining. Deactivate stops them under the same room
                // check.
                AppendStep(new StepUISkillsStartShining(item.GetExecutableSkills().ToList()));
                }
            
            // Queued after the optional shining step, so the refresh runs on every activation,
            // tutorial or not.
            AppendStep(new StepUISkillsRefreshSkills());
        }
        /// <summary>
        /// Removes every handler that Activate added, in the same two contexts. It then queues
        /// cleanup so no skill info, end-turn hold or hover highlight stays visible after this task
        /// goes inactive.
        /// </summary>
        void ITaskActive.Deactivate()
        {
            ControllerManager.OnControllerTypeChange -= OnControllerTypeChange;


            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnGamepadSkillBarToggle -= OnGamepadSkillBarToggle;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnTimelineTurnEntityPointerEnter -= OnTimelineTurnEntityPointerEnter;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnTimelineTurnEntityPointerExit -= OnTimelineTurnEntityPointerExit;

            // ACTIONS SKILL
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnSkillPointerEnter -= OnBtnSkillPointerEnter;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnSkillPointerExit -= OnBtnSkillPointerExit;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnSkillPrepareClicked -= OnBtnSkillPrepareClicked;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnBtnSkillExecuteClicked -= OnBtnSkillExecuteClicked;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnActionSkill -= OnActionSkill;
            InputManager.Get<InputContextControlUnit, InputInterpreterUINodeControllableAction>().OnCancel -= OnCancel;

            InputManager.Get<InputContextControlUnit, InputInterpreterGamepad>().OnCancel -= OnGamepadCancel;
            InputManager.Get<InputContextControlUnit, InputInterpreterGamepad>().OnDown -= OnGamepadDown;
            InputManager.Get<InputContextControlUnit, InputInterpreterGamepad>().OnUp -= OnGamepadUp;

            // ACTIONS SKILL
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnGamepadSkillBarToggle -= OnGamepadSkillBarToggle;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnTimelineTurnEntityPointerEnter -= OnTimelineTurnEntityPointerEnter;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnTimelineTurnEntityPointerExit -= OnTimelineTurnEntityPointerExit;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnSkillPointerEnter -= OnBtnSkillPointerEnter;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnSkillPointerExit -= OnBtnSkillPointerExit;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnSkillPrepareClicked -= OnBtnSkillPrepareClicked;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnBtnSkillExecuteClicked -= OnBtnSkillExecuteClicked;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnActionSkill -= OnActionSkill;
            InputManager.Get<InputContextControlSkill, InputInterpreterUINodeControllableAction>().OnCancel -= OnCancel;

            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnCancel -= OnGamepadCancel;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnDown -= OnGamepadDown;
            InputManager.Get<InputContextControlSkill, InputInterpreterGamepad>().OnUp -= OnGamepadUp;


            AppendStep(new StepUISkillInfoHide());
            AppendStep(new StepUIBtnTurnEndHoldStop());

            // This call can queue steps, because it appends hide steps whenever a node is still
            // hovered.
            TurnEntityUnHover();
	    
        //First assault tutorial
            if(BattleManager.room.roomData == AssetLibrary.Get<StoryLibrary>().tutorialFirstFight){
                // Pairs with the shining start in Activate. It uses the same tutorial-room check,
                // so both happen in the same rooms.
                AppendStep(new StepUISkillsStopShining());
                }

        }
        #endregion

        #region ITaskSubMultiple implementation
        /// <summary>
        /// Reports UI. The INTERACT and SKILL subtasks that the bar toggles deactivate are a
        /// separate category from this one.
        /// </summary>
        TaskConfig.SUBTASK_TYPE ITaskSub.GetSubTaskType()
        {
            return TaskConfig.SUBTASK_TYPE.UI;
        }
        #endregion

        #region Events methods
        /* Events */

        private void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            // Leaving gamepad mode stops any end-turn hold. If the skill bar context is open, the
            // toggle closes it, because with that context present the toggle takes its closing
            // branch.
            if (type != ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                AppendStep(new StepUIBtnTurnEndHoldStop());
                if (GameContextSystem.HasContext(GameContext<GameContextBattleSkillBar>.Instance))
                {
                    OnGamepadSkillBarToggle();
                }
            }
        }

        /// <summary>
        /// The press opens a bar only if it is not already open, and OnGamepadUp closes it on
        /// release, so both bars show only while the button is held. A press of ACTION_TOP_ROW_1
        /// centres the camera at once on the controlled node, but only while the ControlMe context
        /// is present.
        /// </summary>
        private void OnGamepadDown(ControllerManager.CONTROLLER_MAPPING mapping)
        {
            switch (mapping)
            {
                case ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_2:
                    if (!GameContextSystem.HasContext(GameContext<GameContextBattleSkillBar>.Instance))
                    {
                        OnGamepadSkillBarToggle();
                    }
                    break;
                case ControllerManager.CONTROLLER_MAPPING.ACTION_TOP_ROW_2:
                    if (!GameContextSystem.HasContext(GameContext<GameContextBattleControlInitiativeBar>.Instance))
                    {
                        OnGamepadInitiativeBarToggle();
                    }
                    break;
                case ControllerManager.CONTROLLER_MAPPING.ACTION_TOP_ROW_1:
                    if (GameContextSystem.HasContext(GameContext<GameContextBattleControlMe>.Instance))
                    {
                        AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, item.GetCenterPosition()).SetInstant());
                    }
                    break;
            }
        }

        /// <summary>
        /// The release mirrors OnGamepadDown. A bar closes only if its context is present, so a
        /// release without an open bar does nothing.
        /// </summary>
        private void OnGamepadUp(ControllerManager.CONTROLLER_MAPPING mapping)
        {
            switch (mapping)
            {
                case ControllerManager.CONTROLLER_MAPPING.RIGHT_SHOULDER_2:
                    if (GameContextSystem.HasContext(GameContext<GameContextBattleSkillBar>.Instance))
                    {
                        OnGamepadSkillBarToggle();
                    }
                    break;
                case ControllerManager.CONTROLLER_MAPPING.ACTION_TOP_ROW_2:
                    if (GameContextSystem.HasContext(GameContext<GameContextBattleControlInitiativeBar>.Instance))
                    {
                        OnGamepadInitiativeBarToggle();
                    }
                    break;
            }
        }

        /// <summary>
        /// Routes to the shared OnCancel, which does its own controller-type checks.
        /// </summary>
        private void OnGamepadCancel()
        {
            OnCancel();
        }

        /// <summary>
        /// The toggle is ignored while a move-prepare task has a move selected. To open, the
        /// ControlMe context must be present and at least one skill must be available; otherwise it
        /// returns without queuing anything. Opening pushes the skill bar layer on MAIN, disables
        /// the INTERACT and SKILL subtasks and selects the first skill. Closing reverses those
        /// steps.
        /// </summary>
        private void OnGamepadSkillBarToggle()
        {
            TaskINodeSkillableSkillMovePrepare skillMovePrepare = BlackboxManager.GetSubTask<TaskINodeSkillableSkillMovePrepare>(false);
            if (skillMovePrepare != null && skillMovePrepare.hasMoveSelected)
            {
                return;
            }

            if (!GameContextSystem.HasContext(GameContext<GameContextBattleSkillBar>.Instance))
            {
                if(!GameContextSystem.HasContext(GameContext<GameContextBattleControlMe>.Instance))
                {
                    return;
                }

                GameObject skillFirst = UIManager.GetUI<UISkills>().GetFirstAvailableSkill();
                if (skillFirst == null)
                {
                    return;
                }

                AppendStep(new StepGameContextAddLayer(GameContext<GameContextBattleSkillBar>.Instance, GameContextSystem.INDEX.MAIN));
                // Disabled while the bar is open, so world interaction and skill targeting do not
                // react to the same gamepad input. The close branch enables them again.
                BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
                BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.SKILL);

                AppendStep(new StepGamepadSelectObject(skillFirst));
                // Runs after the first skill is selected, so the navigation refresh sees the bar
                // with a selection.
                AppendStep(new StepUISkillsRefreshNavigation());
            }
            else
            {
                // The end-turn task is refreshed only when the layer-removal step ends, because by
                // then the skill bar context is gone. It is looked up at that moment and skipped
                // if absent.
                AppendStep(new StepGameContextRemoveLayer(GameContext<GameContextBattleSkillBar>.Instance)
                    .SetStepEnded(() =>
                    {
                        TaskUIEndTurn task = BlackboxManager.GetSubTask<TaskUIEndTurn>(false);
                        if (task != null)
                        {
                            task.Refresh();
                        }
                    }));
                BlackboxManager.Activate(TaskConfig.SUBTASK_TYPE.INTERACT);
                BlackboxManager.Activate(TaskConfig.SUBTASK_TYPE.SKILL);

                // Called with no object, unlike the opening branch, which passes the first skill.
                AppendStep(new StepGamepadSelectObject());
            }
        }

        /// <summary>
        /// Follows the same pattern as the skill bar toggle, with the same move-selected guard and
        /// ControlMe requirement. Opening needs at least one turn entity in the timeline and
        /// selects that entity's gamepad button. Closing does not refresh navigation or the
        /// end-turn task.
        /// </summary>
        private void OnGamepadInitiativeBarToggle()
        {
            TaskINodeSkillableSkillMovePrepare skillMovePrepare = BlackboxManager.GetSubTask<TaskINodeSkillableSkillMovePrepare>(false);
            if (skillMovePrepare != null 
                && skillMovePrepare.hasMoveSelected)
            {
                return;
            }

            if (!GameContextSystem.HasContext(GameContext<GameContextBattleControlInitiativeBar>.Instance))
            {
                if (!GameContextSystem.HasContext(GameContext<GameContextBattleControlMe>.Instance))
                {
                    return;
                }

                UITurnEntityInfo turnEntityFirst = UIManager.GetUI<UITurnEntities>().GetFirstTurnEnity();
                if (turnEntityFirst == null)
                {
                    return;
                }

                AppendStep(new StepGameContextAddLayer(GameContext<GameContextBattleControlInitiativeBar>.Instance, GameContextSystem.INDEX.MAIN));
                BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
                BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.SKILL);

                AppendStep(new StepGamepadSelectObject(turnEntityFirst.btnGamepad));
            }
            else
            {
                AppendStep(new StepGameContextRemoveLayer(GameContext<GameContextBattleControlInitiativeBar>.Instance));
                BlackboxManager.Activate(TaskConfig.SUBTASK_TYPE.INTERACT);
                BlackboxManager.Activate(TaskConfig.SUBTASK_TYPE.SKILL);

                AppendStep(new StepGamepadSelectObject());
            }
        }

        /// <summary>
        /// Only the first entry of the SKILL subtask list is checked, because every branch inside
        /// the loop returns. It returns null for a missing or empty list, or when the first entry
        /// is a move-prepare task or is not an ITaskNodeSkillableSkill. For example, [move prepare,
        /// attack prepare] gives null, and [attack prepare, ...] gives the attack's skill.
        /// </summary>
        private ISkill HasSkillActivated()
        {
            List<ITaskSub> skillTasks = BlackboxManager.GetSubTasks(TaskConfig.SUBTASK_TYPE.SKILL);
            if (skillTasks != null)
            {
                foreach (ITaskSub subTask in skillTasks)
                {
                    if (subTask is TaskINodeSkillableSkillMovePrepare)
                    {
                        return null;
                    }

                    ITaskNodeSkillableSkill taskSkill = subTask as ITaskNodeSkillableSkill;
                    if (taskSkill != null)
                    {
                        return taskSkill.GetSkill();
                    }

                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// Entities that are not TurnEntityControllable, or that have no node, are ignored. The
        /// previous hover is cleared before the new one is drawn, so at most one node is
        /// highlighted.
        /// </summary>
        private void OnTimelineTurnEntityPointerEnter(ITurnEntity turnEntity)
        {
            TurnEntityControllable turnEntityControllable = turnEntity as TurnEntityControllable;
            if (turnEntityControllable == null)
            {
                return;
            }

            INodeControllable nodeControllable = turnEntityControllable.NodeControllable;
            if (nodeControllable == null)
            {
                return;
            }

            if (lastNodeTurnEntityHover != null)
            {
                TurnEntityUnHover();
            }

            TurnEntityHover(nodeControllable);
        }

        /// <summary>
        /// The entity argument is not used. Whatever node is recorded as hovered gets unhovered.
        /// </summary>
        private void OnTimelineTurnEntityPointerExit(ITurnEntity turnEntity)
        {
            TurnEntityUnHover();
        }

        /// <summary>
        /// Both highlights are hidden whichever one was shown. Health and name HUD are hidden only
        /// for nodes other than item, which matches TurnEntityHover showing them only for those
        /// nodes. Clearing the field last makes a second call do nothing.
        /// </summary>
        private void TurnEntityUnHover()
        {
            if (lastNodeTurnEntityHover == null)
            {
                return;
            }

            AppendStep(new StepGameObjectHide(vfxTurnEntityHoverRed.gameObject));
            AppendStep(new StepGameObjectHide(vfxTurnEntityHoverBlue.gameObject));

            INodeDestroyable nodeDestroyable = lastNodeTurnEntityHover as INodeDestroyable;
            if (lastNodeTurnEntityHover != item && nodeDestroyable != null)
            {
                AppendStep(new StepHUDINodeDestroyableHealthHide(nodeDestroyable));
                AppendStep(new StepHUDINodeTextInfoForceHide(nodeDestroyable));
            }

            lastNodeTurnEntityHover = null;
        }

        /// <summary>
        /// The camera centres instantly on the node before the highlight shows. The highlight's
        /// scale is the node size on all axes; for example, size 2 gives (2, 2, 2).
        /// </summary>
        private void TurnEntityHover(INodeControllable nodeControllable)
        {
            if (nodeControllable == null)
            {
                return;
            }

            AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, nodeControllable.GetCenterPosition()).SetInstant());
            // Non-Mechanicus nodes get the red highlight and Mechanicus nodes get the blue one.
            if (!nodeControllable.IsMechanicus())
            {
                vfxTurnEntityHoverRed.transform.position = nodeControllable.GetCenterPosition();
                vfxTurnEntityHoverRed.transform.localScale = Vector3.one * nodeControllable.GetSize();
                AppendStep(new StepGameObjectShow(vfxTurnEntityHoverRed.gameObject));
            }
            else
            {
                vfxTurnEntityHoverBlue.transform.position = nodeControllable.GetCenterPosition();
                vfxTurnEntityHoverBlue.transform.localScale = Vector3.one * nodeControllable.GetSize();
                AppendStep(new StepGameObjectShow(vfxTurnEntityHoverBlue.gameObject));
            }

            INodeDestroyable nodeDestroyable = nodeControllable as INodeDestroyable;
            // The controlled node itself gets no health or name HUD from hovering; only other
            // destroyable nodes do.
            if (nodeControllable != item && nodeDestroyable != null)
            {
                AppendStep(new StepHUDINodeDestroyableHealthShow(nodeDestroyable));
                AppendStep(new StepHUDINodeTextInfoShow(nodeDestroyable).SetLine1(nodeDestroyable.GetName(), ColorConstant.msgActionStandard));
            }

            lastNodeTurnEntityHover = nodeControllable;
        }

        /// <summary>
        /// If the active skill shows its info while in use (displayUse), hovering other buttons is
        /// ignored, so that panel stays up. Otherwise it shows this skill's info and, for skills
        /// with a tactical point cost, previews that cost for the node's player.
        /// </summary>
        private void OnBtnSkillPointerEnter(ISkill skill)
        {
            if (skill == null)
            {
                return;
            }

            ISkill skillActived = HasSkillActivated();
            if (skillActived != null)
            {
                SkillBehaviourInfoDisplay skillInfoDisplay = skillActived.Get<SkillBehaviourInfoDisplay>();
                if (skillInfoDisplay != null && skillInfoDisplay.displayUse)
                {
                    return;
                }
            }

            AppendStep(new StepUISkillInfoShow(skill));

            SkillBehaviourTacticalPointCost skillTacticalPointCost = skill.Get<SkillBehaviourTacticalPointCost>();
            if (skillTacticalPointCost != null)
            {
                AppendStep(new StepUICognitionPointsPreview(item.GetNodePlayer(), skillTacticalPointCost.GetCost()));
            }
        }

        /// <summary>
        /// Uses the same displayUse guard as the pointer enter. It resets the cost preview to 0
        /// instead of removing it.
        /// </summary>
        private void OnBtnSkillPointerExit(ISkill skill)
        {
            if (skill == null)
            {
                return;
            }

            ISkill skillActived = HasSkillActivated();
            if (skillActived != null)
            {
                SkillBehaviourInfoDisplay skillInfoDisplay = skillActived.Get<SkillBehaviourInfoDisplay>();
                if (skillInfoDisplay != null && skillInfoDisplay.displayUse)
                {
                    return;
                }
            }

            AppendStep(new StepUISkillInfoHide());
            AppendStep(new StepUICognitionPointsPreview(item.GetNodePlayer(), 0));
        }

        /// <summary>
        /// A click on a non-interactable button queues a message for each matching CanExecute
        /// error, then the error step. For a techpriest it also shows a bark line, and the handler
        /// returns. A click on a skill whose prepare task is already running works as a toggle back
        /// to the default control task. Otherwise it plays the selection sound, focuses the skill
        /// and starts its prepare task.
        /// </summary>
        private void OnBtnSkillPrepareClicked(ISkill skill, bool interactable)
        {
            if (!interactable)
            {
                // CanExecute is called once per check here, up to three times. Each check compares
                // a separate result against one error value.
                if (skill.GetInfo().CanExecute() == ActionErrorConfig.ERROR.ALREADY_USED_IN_BATTLE)
                {
                    AppendStep(new StepUIErrorMessageShow(ScriptLocalization.DlcHeretek.UI_ErrorAlreadyUsedInBattle, 1.3f));
                }

                if (skill.GetInfo().CanExecute() == ActionErrorConfig.ERROR.NOT_ENOUGHT_TACTICAL_POINT)
                {
                    AppendStep(new StepUIErrorMessageShow(ScriptLocalization.UI.ErrorNotEnoughCognition, 1.3f));
                }

                if (skill.GetInfo().CanExecute() == ActionErrorConfig.ERROR.CANT_REPAIR)
                {
                    AppendStep(new StepUIErrorMessageShow(ScriptLocalization.UI.ErrorNoTargetToHeal, 1.3f));
                }

                AddStepError();

                if (item.IsTechpriest())
                {
                    List<string> statements = new List<string>
                    {
                        ScriptLocalization.Battle_Dialog.TP_NotEnoughCP_1
                    };

                    // The list holds one entry, so Random.Range(0, 1) always yields index 0.
                    string statement = statements[Random.Range(0, statements.Count)];

                    AppendStep(new StepHUDINodeTextInfoShow(item, 2f)
                        .SetLine1(statement, ColorConstant.msgActionForbidden)
                        .SetInstant());
                }

                return;
            }

            // A prepare subtask of the same type already exists, meaning this skill is being
            // prepared. The click therefore cancels back to the default task instead of starting
            // it again.
            if (BlackboxManager.GetSubTask(skill.GetBehaviourTask().GetTaskPrepare().GetType()) != null)
            {
                TryPlayCancelSfx();
                BlackboxManager.ClearBlackboxRoutine();
                ExecuteSkill(GetDefaultTask());
                return;
            }
            else
            {
                // Sound
                string soundSelection = skill.GetRefSkill().GetSelectionSound();
                if (!string.IsNullOrEmpty(soundSelection))
                {
                    // Stops the sound from any earlier selection before starting this one, so two
                    // selection sounds do not overlap.
                    if (lastPreparedSound != null)
                    {
                        lastPreparedSound.Stop(1f);
                    }
                    lastPreparedSound = new ZenveVik.Utils.Fmod.FmodEventInstance(soundSelection);
                    lastPreparedSound.Start();
                }
            }

            // Blur comes first and focus second, so only the clicked skill ends up focused.
            AppendStep(new StepUISkillBlur());
            AppendStep(new StepUISkillFocus(skill));

            ITaskNodeSkillable taskSkillable = skill.GetBehaviourTask().GetTaskPrepare();
            // For these single-target, line and area attack prepares, the skill info panel is
            // hidden. Every other prepare task shows it.
            if (!(taskSkillable is TaskSkillAttackSingleTargetPrepare) &&
                !(taskSkillable is TaskSkillAttackSingleTargetCircleAreaPrepare) &&
                !(taskSkillable is TaskSkillAttackSingleTargetChainConeAreaPrepare) &&
                !(taskSkillable is TaskSkillAttackLineThroughtTargetsPrepare) &&
                !(taskSkillable is TaskSkillAttackConeAreaTargetsPrepare))
            {
                AppendStep(new StepUISkillInfoShow(skill));
            }
            else
            {
                AppendStep(new StepUISkillInfoHide());
            }

            ExecuteSkill(taskSkillable);
        }

        /// <summary>
        /// Starts the task on the blackbox routine through DelayedExecute rather than at once.
        /// </summary>
        void ExecuteSkill(ITask task)
        {
            StartBlackboxRoutine(DelayedExecute(task));
        }

        /// <summary>
        /// Waits one frame, so the task starts on the frame after the input callback instead of
        /// inside it.
        /// </summary>
        IEnumerator DelayedExecute(ITask task)
        {
            yield return new CustomWaitForNextFrame();
            yield return Execute(task);
        }

        /// <summary>
        /// Creates a new control task for item on each call. Every cancel path uses it to return
        /// from skill mode.
        /// </summary>
        Task GetDefaultTask()
        {
            TaskINodeControllableControl task = new TaskINodeControllableControl(item);
            return task;
        }

        /// <summary>
        /// Without a prepare step, clicking again while the skill's execute task is already a
        /// subtask cancels to the default task. Otherwise it plays the selection sound. With a
        /// prepare step, both checks are skipped and the execute task starts directly. The cancel
        /// branch starts the default task with no one-frame delay, unlike ExecuteSkill.
        /// </summary>
        private void OnBtnSkillExecuteClicked(ISkill skill, bool hasPrepare)
        {
            if (!hasPrepare)
            {
                if (BlackboxManager.GetSubTask(skill.GetBehaviourTask().GetTaskExecute().GetType()) != null)
                {
                    TryPlayCancelSfx();
                    BlackboxManager.ClearBlackboxRoutine();
                    StartBlackboxRoutine(Execute(GetDefaultTask()));
                    return;
                }

                string soundSelection = skill.GetRefSkill().GetSelectionSound();
                if (!string.IsNullOrEmpty(soundSelection))
                {
                    if (lastPreparedSound != null)
                    {
                        lastPreparedSound.Stop(1f);
                    }
                    lastPreparedSound = new ZenveVik.Utils.Fmod.FmodEventInstance(soundSelection);
                    lastPreparedSound.Start();
                }
            }

            AppendStep(new StepUISkillInfoHide());

            ITaskNodeSkillable taskSkillableExecute = skill.GetBehaviourTask().GetTaskExecute();
            ExecuteSkill(taskSkillableExecute);
        }

        /// <summary>
        /// A hotkey index triggers the matching skill button only if the current turn entity is
        /// controllable and the button's skill belongs to that entity's node. Any other case
        /// returns without effect.
        /// </summary>
        void OnActionSkill(int index)
        {
            TurnEntityControllable turnEntityControllable = BattleManager.TurnManager.GetCurrentTurnEntity() as TurnEntityControllable;
            if (turnEntityControllable == null)
            {
                return;
            }

            IBtnEquipment btn = UIManager.GetUI<UISkills>().GetBtnEquipment(index);
            if (btn == null || btn.GetSkill() == null)
            {
                return;
            }

            if (turnEntityControllable.NodeControllable != btn.GetSkill().GetNodeSkillable())
            {
                return;
            }

            btn.Trigger();
        }

        /// <summary>
        /// With a gamepad, cancel is ignored while the ControlMe context sits at index 0. With
        /// other controllers, it is ignored while a move-prepare task exists with no move selected.
        /// If no move-prepare task exists, the cancel goes ahead.
        /// </summary>
        private void OnCancel()
        {
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                if (GameContextSystem.HasContext(GameContext<GameContextBattleControlMe>.Instance, 0))
                {
                    return;
                }
            }
            else
            {
                TaskINodeSkillableSkillMovePrepare skillMovePrepare = BlackboxManager.GetSubTask<TaskINodeSkillableSkillMovePrepare>(false);
                if (skillMovePrepare != null && !skillMovePrepare.hasMoveSelected)
                {
                    return;
                }
            }

            // The cancel sound is looked up before the routine is cleared and the default task
            // restarts. The same order is used by the toggle-off branches of the two click
            // handlers.
            TryPlayCancelSfx();
            BlackboxManager.ClearBlackboxRoutine();
            StartBlackboxRoutine(Execute(GetDefaultTask()));
            AppendStep(new StepUISkillBlur());
        }

        /// <summary>
        /// Scans the SKILL subtasks for the first prepare task whose skill has a non-empty cancel
        /// event, and plays that event once. If the list is null or no prepare task has such an
        /// event, it plays nothing.
        /// </summary>
        void TryPlayCancelSfx()
        {
            string eventGUID = null;

            List<ITaskSub> skillTasks = BlackboxManager.GetSubTasks(TaskConfig.SUBTASK_TYPE.SKILL);
            if (skillTasks == null)
            {
                return;
            }

            foreach (ITaskSub subTask in skillTasks)
            {
                TaskINodeSkillableSkillPrepare taskPrepare = subTask as TaskINodeSkillableSkillPrepare;
                if (taskPrepare != null)
                {
                    // The cast to ITaskNodeSkillable reaches GetSkill through that interface.
                    SkillBehaviourSound skillBehaviourSound = ((ITaskNodeSkillable)taskPrepare).GetSkill().Get<SkillBehaviourSound>();
                    if (skillBehaviourSound != null && !string.IsNullOrEmpty(skillBehaviourSound.GetCancelEvent()))
                    {
                        eventGUID = skillBehaviourSound.GetCancelEvent();
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(eventGUID))
            {
                AppendStep(new StepFmodEventPlayOneShot(eventGUID));
            }
        }
        #endregion
    }
}

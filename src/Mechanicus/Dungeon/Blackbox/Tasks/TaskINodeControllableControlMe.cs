/*
 * Runs the turn of a unit the player controls. Initialize clears the input handlers of both
 * control contexts. Execute autosaves if needed, selects the unit, switches the input and game
 * contexts, starts the move, UI, noosphere, skill-core, end-turn and canticle subtasks, and then
 * shows the tutorial popups that apply to this unit. Activate and Deactivate mirror each other:
 * one shows the UI and subscribes the handlers, the other hides the UI, unsubscribes them and
 * resets the contexts. The noosphere handlers swap the INTERACT and SKILL subtask types for
 * NOOSPHERE while a game-context layer is added or removed, and the button handlers open the pause
 * menu or start skip and evacuation routines.
 */
using System;
using System.Collections;
using System.Linq;
using Mechanicus.ArkMechanicus.UI;
using Mechanicus.Contexts;
using Mechanicus.Data.Libraries;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Skills;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using Mechanicus.UI.Window;
using AssetLibrary = ZenveVik.AssetLibrary.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using ZenveVik.Utils.YieldInstruction;
using Rewired;

namespace Mechanicus.Dungeon.Blackbox.Tasks {
    public class TaskINodeControllableControlMe : TaskItem<INodeControllable>, ITaskInitializable, ITaskActive {
        /// <summary>
        /// Raised by GoToArkMechanicus with the current mission and the count of canticles used,
        /// before the evacuation task runs; the null check there allows it to have no subscribers.
        /// </summary>
        public static event Action<Mission, int> OnMissionEvacute;

        public TaskINodeControllableControlMe(INodeControllable nodeControllable) : base(nodeControllable) {
        }

        /// <summary>
        /// Drops every handler on the general input events and on both control contexts, so only
        /// handlers added later by Activate are live; Deactivate repeats the same cleanup at its
        /// end.
        /// </summary>
        IEnumerator ITaskInitializable.Initialize() {
            InputEvents.Clean();
            InputManager.CleanEvents<InputContextControlSkill>();
            InputManager.CleanEvents<InputContextControlUnit>();
            yield break;
        }

        public override IEnumerator Execute() {
            // Autosave comes before selection and before any context change.
            yield return Autosave();

            // Selection action, then unit input context and battle game context steps; one frame
            // passes before the first subtask starts.
            AddAction(new ActionINodeControllableSelect(item));
            AppendStep(new StepInputContext<InputContextControlUnit>());
            AppendStep(new StepGameContext(GameContext<GameContextBattleControlMe>.Instance, GameContextSystem.INDEX.MAIN));
            yield return new CustomWaitForNextFrame();

            // Movement preparation starts first; both noosphere handlers look up this subtask and
            // refuse to toggle while its hasMoveSelected is true.
            yield return Execute(new TaskINodeSkillableSkillMovePrepare(item));

            // Both UI control subtasks receive item cast with as, which is null when the unit
            // doesn't implement INodePlayable.
            yield return Execute(new TaskUIControl<InputContextControlUnit>(item as INodePlayable));
            yield return Execute(new TaskUIControl<InputContextControlSkill>(item as INodePlayable));
            yield return Execute(new TaskINodeSkillableNoosphereVision(item));
            // The vision subtask is switched off right after it starts, so it only runs once
            // EventEnterNoosphere activates the NOOSPHERE type.
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.NOOSPHERE);
            yield return Execute(new TaskINodeControllableUiSkillCore(item));

            yield return Execute(new TaskUIEndTurn(item));

            yield return Execute(new TaskUICanticle());

            // The techpriest and troop checks are separate ifs, so a unit matching both gets both
            // popups in that order; each popup gets its message list and the matching story save
            // entry.
            if (item.IsTechpriest()) {
                yield return Execute(new TaskTutorialPopup(UITutoStoryManager.POSITION.MIDDLE,
                    AssetLibrary.Get<StoryLibrary>().TutoBattleBeginTurnTP.messages,
                    SaveManager.Get().dataArk.story.tutoBattleBeginTurnTP));
            }

            if (item.IsTroop()) {
                yield return Execute(new TaskTutorialPopup(UITutoStoryManager.POSITION.MIDDLE,
                    AssetLibrary.Get<StoryLibrary>().tutoBattleBeginTurnTroop.messages,
                    SaveManager.Get().dataArk.story.tutoBattleBeginTurnTroop));
            }

            // The melee-aggro popup needs three things: a Mechanicus unit, at least one entry from
            // GetMeleeAggro at its current grid node, and an enabled ranged-attack skill. For
            // example, a unit with an aggro count of 1 but only melee skills gets no popup.
            if (item.IsMechanicus() &&
                SearchINodeControllableFactory.GetMeleeAggro(item, item.GridNode).Count > 0) {
                // NodeControllable has at least one ranged skill
                var hasRangeSkill = false;
                // The scan stops at the first enabled skill whose behaviour type is ATTACK_RANGE.
                foreach (var skill in item.GetSkills().GetEnabledSkills())
                    if (skill.GetBehaviourType().Is(SkillBehaviourType.TYPE.ATTACK_RANGE)) {
                        hasRangeSkill = true;
                        break;
                    }

                if (hasRangeSkill) {
                    yield return Execute(new TaskTutorialPopup(UITutoStoryManager.POSITION.MIDDLE,
                        AssetLibrary.Get<StoryLibrary>().tutoBattleAggroInMelee.messages,
                        SaveManager.Get().dataArk.story.tutoBattleAggroInMelee));
                }
            }

            // This check runs only while the cognition tutorial's save entry is not ended. The
            // loop shows the popup for the first enabled skill that is usable, costs more than
            // zero tactical points and passes HasTacticalPoint, then breaks, so at most one popup
            // appears.
            if (SaveManager.Get().dataArk.story.tutoBattleBeginTurnCanUseSkillCognition
                .isEnded == false) {
                foreach (var skill in item.GetSkills().GetEnabledSkillsBehaviours<SkillBehaviourTacticalPointCost>()) {
                    // Skill not disabled
                    if (SearchISkillConstraints.Usable(skill) == false) {
                        continue;
                    }

                    // Has tactical points cost
                    var cost = skill.Get<SkillBehaviourTacticalPointCost>().GetCost();
                    // Skills with a zero or negative cost are skipped. A cost of 0 never triggers
                    // the popup.
                    if (cost <= 0) {
                        continue;
                    }

                    // Can be used
                    if (SearchNodePlayerConstraints.HasTacticalPoint(
                        item.GetNodePlayer(),
                        skill.Get<SkillBehaviourTacticalPointCost>().GetCost()
                        )) {
                        yield return Execute(new TaskTutorialPopup(UITutoStoryManager.POSITION.MIDDLE,
                            AssetLibrary.Get<StoryLibrary>().tutoBattleBeginTurnCanUseSkillCognition.messages,
                            SaveManager.Get().dataArk.story.tutoBattleBeginTurnCanUseSkillCognition));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Menu, skip and cancel handlers go on both the unit and skill contexts, and the noosphere
        /// toggle only on the unit context; the objective's current active action is added last.
        /// </summary>
        void ITaskActive.Activate() {
            AppendStep(new StepUISkillsShow(item));

            AppendStep(new StepUIControlShow());
            AppendStep(new StepUICharactersEnable());
            AppendStep(new StepUISkillsEnable());

            InputManager.Get<InputContextControlUnit, InputInterpreterToogleNoosphere>().OnDown +=
                EventEnterNoosphere;
            InputManager.Get<InputContextControlUnit, InputInterpreterToogleNoosphere>().OnUp += EventExitNoosphere;
            InputManager.Get<InputContextControlUnit, InputInterpreterUI>().OnBtnMenuClicked += OnBtnMenuClicked;
            InputManager.Get<InputContextControlSkill, InputInterpreterUI>().OnBtnMenuClicked += OnBtnMenuClicked;
            InputManager.Get<InputContextControlUnit, InputInterpreterUI>().OnSkipTutorial += OnSkipTutorial;
            InputManager.Get<InputContextControlSkill, InputInterpreterUI>().OnSkipTutorial += OnSkipTutorial;
            InputManager.Get<InputContextControlUnit, InputInterpreterUI>().OnSkipBattle += OnSkipBattle;
            InputManager.Get<InputContextControlSkill, InputInterpreterUI>().OnSkipBattle += OnSkipBattle;
            InputManager.Get<InputContextControlUnit, InputInterpreterUI>().OnMissionCancel += OnMissionCancel;
            InputManager.Get<InputContextControlSkill, InputInterpreterUI>().OnMissionCancel += OnMissionCancel;

            AddAction(ObjectiveBattle.GetCurrentActiveAction());
        }

        /// <summary>
        /// Each += in Activate has a matching -= here; keep the two lists in step when adding or
        /// removing a handler.
        /// </summary>
        void ITaskActive.Deactivate() {
            AppendStep(new StepUISkillsHide());
            AppendStep(new StepUICharactersDisable());
            AppendStep(new StepUISkillsDisable());
            AppendStep(new StepUIBtnTurnEndDisable());

            InputManager.Get<InputContextControlUnit, InputInterpreterToogleNoosphere>().OnDown -=
                EventEnterNoosphere;
            InputManager.Get<InputContextControlUnit, InputInterpreterToogleNoosphere>().OnUp -= EventExitNoosphere;
            InputManager.Get<InputContextControlUnit, InputInterpreterUI>().OnBtnMenuClicked -= OnBtnMenuClicked;
            InputManager.Get<InputContextControlSkill, InputInterpreterUI>().OnBtnMenuClicked -= OnBtnMenuClicked;
            InputManager.Get<InputContextControlUnit, InputInterpreterUI>().OnSkipTutorial -= OnSkipTutorial;
            InputManager.Get<InputContextControlSkill, InputInterpreterUI>().OnSkipTutorial -= OnSkipTutorial;
            InputManager.Get<InputContextControlUnit, InputInterpreterUI>().OnSkipBattle -= OnSkipBattle;
            InputManager.Get<InputContextControlSkill, InputInterpreterUI>().OnSkipBattle -= OnSkipBattle;
            InputManager.Get<InputContextControlUnit, InputInterpreterUI>().OnMissionCancel -= OnMissionCancel;
            InputManager.Get<InputContextControlSkill, InputInterpreterUI>().OnMissionCancel -= OnMissionCancel;

            // Mirrors the start of Execute: the unit is unselected, the input context becomes
            // InputContextNone and the game context is reset, followed by the objective's deactive
            // action.
            AddAction(new ActionINodeControllableUnSelect(item));
            AppendStep(new StepInputContext<InputContextNone>());
            AppendStep(new StepGameContextReset());
            AddAction(ObjectiveBattle.GetCurrentDeactiveAction());

            // The handler cleanup runs last, after the explicit removals, so it also drops
            // anything else registered on these contexts.
            InputEvents.Clean();
            InputManager.CleanEvents<InputContextControlSkill>();
            InputManager.CleanEvents<InputContextControlUnit>();
        }

        private IEnumerator Autosave() {
            // In Ironman mode every turn autosaves and needAutosave is left untouched. Otherwise a
            // save happens only when needAutosave is set, and the flag is then cleared so the next
            // turn skips saving unless it is set again.
            if (SaveManager.Get().dataArk.Settings.IronmanMod) {
                TaskSaveGame.Autosave();
            }
            else if (BattleManager.TurnManager.needAutosave) {
                TaskSaveGame.Autosave();
                BattleManager.TurnManager.needAutosave = false;
            }
            yield break;
        }

        // Mission Cancel
        private void OnMissionCancel() {
            // Cancel is ignored in every test mode except NONE and DUNGEON.
            if (DungeonManager.testMod != DungeonManager.TEST_MOD.NONE
                && DungeonManager.testMod != DungeonManager.TEST_MOD.DUNGEON) {
                return;
            }

            StartBlackboxRoutine(GoToArkMechanicus());
        }
        
        // Go To ArkMechanicus
        private IEnumerator GoToArkMechanicus()
        {
            if(OnMissionEvacute != null)
                OnMissionEvacute(DungeonManager.mission, DungeonManager.canticlesUsed.Count);
            // Leaves for the Ark with the mission marked FAILED.
            yield return Execute(new TaskExploGoToArkMechanicus(MissionData.MISSION_STATE.FAILED, true));
        }

        private void EventEnterNoosphere() {
            // Entering needs the control-me context and exiting needs the noosphere layer, so the
            // two handlers alternate rather than stacking layers.
            if (GameContextSystem.HasContext(GameContext<GameContextBattleControlMe>.Instance) == false)
                return;

            // Disable if moving
            var taskSkillMove = BlackboxManager.GetSubTask<TaskINodeSkillableSkillMovePrepare>(false);
            // Toggling is blocked while a move is selected, both on entering and on exiting.
            if (taskSkillMove != null && taskSkillMove.hasMoveSelected)
                return;

            AppendStep(new StepGameContextAddLayer(GameContext<GameContextBattleControlMeNoosphere>.Instance));
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.INTERACT);
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.SKILL);

            // The vision subtask's display values are reset before the NOOSPHERE type is activated
            // again.
            TaskINodeSkillableNoosphereVision task =
                BlackboxManager.GetSubTask<TaskINodeSkillableNoosphereVision>(true);
            if (task != null)
                task.ResetDisplayValues();

            BlackboxManager.Activate(TaskConfig.SUBTASK_TYPE.NOOSPHERE);
        }

        private void EventExitNoosphere() {
            if (GameContextSystem.HasContext(GameContext<GameContextBattleControlMeNoosphere>.Instance) == false)
                return;

            var taskSkillMove = BlackboxManager.GetSubTask<TaskINodeSkillableSkillMovePrepare>(false);
            if (taskSkillMove != null && taskSkillMove.hasMoveSelected)
                return;

            // Once the layer-removal step ends, its callback refreshes the end-turn UI subtask if
            // one exists.
            AppendStep(new StepGameContextRemoveLayer(GameContext<GameContextBattleControlMeNoosphere>.Instance)
                .SetStepEnded(() => {
                    // Force end turn refresh
                    TaskUIEndTurn taskEndTurn = BlackboxManager.GetSubTask<TaskUIEndTurn>(false);
                    if (taskEndTurn != null)
                        taskEndTurn.Refresh();
                }));
            // Exact reverse of entering: NOOSPHERE is switched off and INTERACT and SKILL are
            // switched back on.
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.NOOSPHERE);
            BlackboxManager.Activate(TaskConfig.SUBTASK_TYPE.INTERACT);
            BlackboxManager.Activate(TaskConfig.SUBTASK_TYPE.SKILL);
        }

        #region buttons event

        private void OnBtnMenuClicked() {
            // The input provider is disabled and the pause-menu layer is added before the window
            // opens; nothing in this class turns the provider back on.
            InputManager.SetProviderActive(false);
            GameContextSystem.AddLayer(GameContext<GameContextDungeonPauseMenu>.Instance,
                GameContextSystem.INDEX.MAIN);
            UIManager.windowManager.Open<UIWindowMenuPauseDungeon>();
        }

        private void OnSkipTutorial() {
            // Stricter than cancel: the tutorial skip works only when testMod is NONE.
            if (DungeonManager.testMod != DungeonManager.TEST_MOD.NONE) {
                return;
            }

            StartBlackboxRoutine(SkipTutorial());
        }

        private IEnumerator SkipTutorial() {
            yield return Execute(new TaskSkipTutorial());
        }

        /// <summary>
        /// Unlike cancel and tutorial skip, battle skip has no test-mode guard.
        /// </summary>
        private void OnSkipBattle() {
            StartBlackboxRoutine(SkipBattle());
        }

        private IEnumerator SkipBattle() {
            yield return Execute(new TaskSkipBattle());
        }

        #endregion
    }
}

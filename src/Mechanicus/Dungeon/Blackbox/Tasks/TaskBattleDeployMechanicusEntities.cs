/*
 * Runs the pre-battle deployment phase, in which the player places units from a given list onto
 * allowed grid nodes, pays a cognition cost for each one and then starts the fight. The
 * constructor and the fluent setters fix the unit list and options before Execute runs. Execute
 * prepares the camera, HUD, noosphere and tutorial, switches to the deploy input and game context,
 * and then waits until OnStartBattle sets the end flag. Input handlers that Activate subscribes
 * and Deactivate unsubscribes share the selection, hover, spawned-set and points state. After that
 * wait, Execute spends the points, activates the placed units and adds them to the turn order.
 */
using ZenveVik.Utils.I2Localization;
namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Mechanicus;
    using Mechanicus.Config.I2Localization;
    using ZenveVik.Engine3D;
    using ZenveVik.Inputs;
    using ZenveVik.GameSystems.Contexts;
    using ZenveVik.Utils;
    using AssetLibrary = ZenveVik.AssetLibrary;
    using Dungeon.Blackbox.Actions;
    using Dungeon.Config;
    using Dungeon.Data;
    using Dungeon.Data.Grid;
    using Dungeon.Data.Level;
    using Dungeon.Data.Libraries;
    using Mechanicus.Data.Libraries;
    using Dungeon.Entities;
    using Dungeon.HUD;
    using Dungeon.Helpers;
    using Dungeon.Input;
    using Dungeon.Timelines;
    using Dungeon.UI;
    using Dungeon.Vfxs;
    using Mechanicus.Data.Constants;
    using Mechanicus.Data.Missions;
    using Mechanicus.Contexts;
    using Saves;
    using Dungeon.Data.Skills;
    using ArkMechanicus.UI;
    using ZenveVik.PathFinding;
    using I2.Loc;
    using UnityEngine;

    /// <summary>
    /// As an ITaskRestricted, the task only runs when CanExecute allows it. As an ITaskActive, its
    /// input wiring lives in Activate and Deactivate, which must stay exact mirrors of each other.
    /// </summary>
    public class TaskBattleDeployMechanicusEntities : Task, ITaskActive, ITaskRestricted
    {
        /// <summary>
        /// Holds the units placed so far. Because it is a set, placing an already placed unit again
        /// moves it and does not add it twice. OnStartBattle and RefreshUICharacters build ordered
        /// lists from it rather than relying on its enumeration order.
        /// </summary>
        private readonly HashSet<INodePlayable> spawnedPlayables = new HashSet<INodePlayable>();

        /// <summary>
        /// Remembers the destroyable whose name label is shown, so the label can be force-hidden
        /// when the hover changes or the task deactivates.
        /// </summary>
        private INodeDestroyable lastHoverNodeDestroyable;
        /// <summary>
        /// Filled once in the constructor. It is the cycling order for EventPrevPlayable and
        /// EventNextPlayable and the hover constraint set in Activate.
        /// </summary>
        private List<INodePlayable> spawnablePlayables;
        private INodePlayable selectedPlayable;
        /// <summary>
        /// Holds the nodes where units may be placed. RefreshArea rebuilds it from spawn areas
        /// unless OverrideAvailableGridNodes supplied it, and removes barrier nodes from it in both
        /// cases.
        /// </summary>
        private HashSet<GridNode> availableGridNodes = new HashSet<GridNode>();
        private bool overrideAvailableGridNodes;
        /// <summary>
        /// When set, HasEnoughCognitionPointToDeploy and Remove both treat every unit's cost as 0,
        /// so pointsUsed stays 0.
        /// </summary>
        private bool freeDeployment;
        /// <summary>
        /// Holds the last in-area node under the cursor. OnSelected teleports the selected unit
        /// here, and Select clears it when the newly selected unit does not fit there.
        /// </summary>
        private GridNode lastGridNodeHovered;
        /// <summary>
        /// Set only by OnStartBattle. It releases the WaitUntil in Execute.
        /// </summary>
        private bool end;
        private Vector3 centerCameraPosition;
        private BlackboxRoutine routine;
        private INodePlayable nodePlayableHovered;
        private UIBattleDeploy battleDeployUI;
        /// <summary>
        /// Running total of cognition spent on units placed in this task. Execute spends it once at
        /// the end, only if it is positive.
        /// </summary>
        private int pointsUsed;
        private bool forReinforcement;
        /// <summary>
        /// A value of 0 or less means no limit, because OnSelected only enforces it when it is
        /// greater than 0.
        /// </summary>
        private int limitNbDeployment;
        private Action<List<INodePlayable>> OnEnd;
        /// <summary>
        /// Stays null unless SetOverrideInitiative is called. It is passed unchanged to
        /// ActionTurnEntityAdd for each newly added unit.
        /// </summary>
        private int? overrideInitiative;
        /// <summary>
        /// Highlight markers that Execute creates hidden and that TurnEntityHover moves and shows.
        /// Red marks non-Mechanicus units and blue marks Mechanicus units.
        /// </summary>
        private VFX vfxTurnEntityHoverRed;
        private VFX vfxTurnEntityHoverBlue;
        /// <summary>
        /// The unit currently highlighted from the timeline. TurnEntityUnHover uses it as its
        /// "something to clear" flag.
        /// </summary>
        private INodeControllable lastNodeTurnEntityHover;

        /// <summary>
        /// Copies the incoming sequence into a list, so later indexing and repeated passes see a
        /// fixed order. The deploy UI is fetched once here and reused by every handler.
        /// </summary>
        public TaskBattleDeployMechanicusEntities(IEnumerable<INodePlayable> playableToSpawns, bool forReinforcement)
        {
            this.forReinforcement = forReinforcement;
            this.spawnablePlayables = playableToSpawns.ToList();
            this.routine = new BlackboxRoutine();
            this.battleDeployUI = UIManager.GetUI<UIBattleDeploy>();
        }

        /// <summary>
        /// Refuses to run when there is nothing to deploy, such as an empty reinforcement list.
        /// </summary>
        bool ITaskRestricted.CanExecute()
        {
            if (this.spawnablePlayables.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Override available gridnodes for deployment.
        /// </summary>
        public TaskBattleDeployMechanicusEntities OverrideAvailableGridNodes(HashSet<GridNode> gridNodes)
        {
            // Keeps the caller's set by reference. RefreshArea later removes barrier nodes from
            // this same instance, and it is never rebuilt from spawners while the override flag is
            // set.
            this.availableGridNodes = gridNodes;
            this.overrideAvailableGridNodes = true;
            return this;
        }

        public TaskBattleDeployMechanicusEntities SetFreeDeployment()
        {
            this.freeDeployment = true;
            return this;
        }

        /// <summary>
        /// For example, with a limit of 1, once one unit is placed any other unit is refused, but
        /// the placed unit can still be moved.
        /// </summary>
        public TaskBattleDeployMechanicusEntities SetLimitDeployment(int number)
        {
            this.limitNbDeployment = number;
            return this;
        }

        /// <summary>
        /// The callback receives the placed units with techpriests first, as ordered in
        /// OnStartBattle.
        /// </summary>
        public TaskBattleDeployMechanicusEntities SetOnEnd(Action<List<INodePlayable>> function)
        {
            this.OnEnd = function;
            return this;
        }

        public TaskBattleDeployMechanicusEntities SetOverrideInitiative(int value)
        {
            this.overrideInitiative = value;
            return this;
        }

        /// <summary>
        /// Runs the whole phase as a coroutine. Preparation steps come first, then the wait for the
        /// player, then the deployed units are committed to the battle.
        /// </summary>
        public override IEnumerator Execute()
        {
            // The two hover markers are created once per run and kept hidden until a timeline
            // entry is hovered.
            this.vfxTurnEntityHoverRed = VFXManager.Get<VFX>(AssetLibrary.AssetLibrary.Get<VFXLibrary>().highlightGridNodeRed);
            this.vfxTurnEntityHoverRed.gameObject.SetActive(false);

            this.vfxTurnEntityHoverBlue = VFXManager.Get<VFX>(AssetLibrary.AssetLibrary.Get<VFXLibrary>().highlightGridNodeBlue);
            this.vfxTurnEntityHoverBlue.gameObject.SetActive(false);

            // Must run before the camera step below, because it computes centerCameraPosition from
            // the barycenter of the available nodes.
            this.RefreshArea();

            this.AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, this.centerCameraPosition).DisableControlCamera());

            // Refreshes health bars for every active destroyable, except those that are both dead
            // and not reviveable.
            foreach (var activeNodeDestroyable in SearchINodeDestroyableFactory.GetAllActive())
            {
                if (!(SearchAllConstraints.Dead(activeNodeDestroyable) && !activeNodeDestroyable.IsReviveable()))
                {
                    this.AppendStep(new StepHUDINodeDestroyableHealthRefresh(activeNodeDestroyable));
                }
            }

            var taskBattleNoosphereVision = new TaskINodeSkillableNoosphereVision();
            // The noosphere vision subtask runs to completion before the names are hidden and the
            // noosphere subtask type is deactivated and reactivated.
            yield return this.Execute(taskBattleNoosphereVision);

            taskBattleNoosphereVision.SetDisplayName(false);
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.NOOSPHERE);
            BlackboxManager.Activate(TaskConfig.SUBTASK_TYPE.NOOSPHERE);

            this.AppendStep(new StepUICharactersShow());
            // Lists units already in battle plus any placed ones, with techpriests first.
            this.RefreshUICharacters();

            // The deploy panel calls back into Select, Remove and OnStartBattle. The freeCognition
            // flag mirrors freeDeployment, so the panel can reflect zero cost.
            this.AppendStep(new StepUIBattleDeployShow
            {
                playables = this.spawnablePlayables,
                onSelect = this.Select,
                onRemove = this.Remove,
                onStart = this.OnStartBattle,
                forReinforcement = this.forReinforcement,
                freeCognition = this.freeDeployment
            });

            this.AppendStep(new StepCallMethod(this.RefreshStartButton));

            // Shows the deployment tutorial for a normal start and the reinforcement tutorial
            // otherwise. Each one takes its own story save entry.
            if (!this.forReinforcement)
            {
                yield return this.Execute(new TaskTutorialPopup(UITutoStoryManager.POSITION.MIDDLE, AssetLibrary.AssetLibrary.Get<StoryLibrary>().TutoBattleDeployment.messages, SaveManager.Get().dataArk.story.tutoBattleDeployment));
            }
            else
            {
                yield return this.Execute(new TaskTutorialPopup(UITutoStoryManager.POSITION.MIDDLE, AssetLibrary.AssetLibrary.Get<StoryLibrary>().tutoBattleReinforcement.messages, SaveManager.Get().dataArk.story.tutoBattleReinforcement));
            }


            // Input
            this.AppendStep(new StepInputContext<InputContextDeployMechanicusEntities>(0));
            // OnGamepadDown and OnGamepadInitiativeBarToggle check for this game context, so the
            // gamepad start and initiative shortcuts only work from here on.
            this.AppendStep(new StepGameContext(GameContext<GameContextBattleDeploy>.Instance));

            // Select first unit with playble
            this.AppendStep(new StepCallMethod(() => this.Select(this.battleDeployUI.firstSelected)));

            // Blocks here while the input handlers place and remove units, until OnStartBattle
            // sets end.
            yield return new WaitUntil(() => { return this.end; });

            // Leaving the deploy context first stops the gamepad shortcuts from calling
            // OnStartBattle again.
            this.AppendStep(new StepGameContext(GameContext<GameContextNone>.Instance));

            // With free deployment or nothing placed, pointsUsed is 0 and no spend action is
            // added.
            if (this.pointsUsed > 0)
            {
                this.AddAction(new ActionNodePlayerTacticalPointSpend(DungeonManager.GetMechanicus(), null, this.pointsUsed, false));
            }
            // Placed units are kept inactive during placement and switched on here, before the
            // look-at and global refresh subtasks run.
            foreach (var spawnedPlayable in this.spawnedPlayables)
            {
                this.AddAction(new ActionINodeControllableSetActive(spawnedPlayable, true));
            }

            this.AppendStep(new StepFmodEventPlayOneShot("event:/UI/M_UI_start_Fight_apres_preparation"));
            this.AppendStep(new StepHUDCursorHide());

            // Turns the units toward their closest enemies, passing 180 to the subtask.
            yield return this.Execute(new TaskUnitsLookAtClosestEnemies(180));

            // Passes the placed units, cast to INode, so the global refresh can treat them as
            // newly spawned.
            yield return this.Execute(new TaskBattleGlobalRefresh(TaskBattleGlobalRefresh.STATE.SPAWN).SetSpawn(this.spawnedPlayables.ToList().ConvertAll(p => (INode)p)));

            foreach (var playable in this.spawnedPlayables)
            {
                // check if not already spawned
                if (BattleManager.TurnManager.GetTurnEntities(playable).Any())
                {
                    continue;
                }

                this.AddAction(new ActionTurnEntityAdd(BattleManager.TurnManager, playable, this.overrideInitiative));

                // Only troops get the spawn VFX and the teleport step at their center position.
                // Every destroyable gets the health refresh below.
                if (playable.IsTroop())
                {
                    this.AppendStep(new StepVFXPlay<VFX>(AssetLibrary.AssetLibrary.Get<VFXLibrary>().spawnUnits, playable.GetCenterPosition()));
                    this.AppendStep(new StepNodeTeleport(playable));
                }

                var nodeDestroyable = playable as INodeDestroyable;
                if (nodeDestroyable != null)
                {
                    this.AppendStep(new StepHUDINodeDestroyableHealthRefresh(nodeDestroyable));
                }
            }
        }

        /// <summary>
        /// Undeploys a unit and refunds its cost. Techpriests cannot be undeployed, and units that
        /// were never placed are ignored.
        /// </summary>
        private void Remove(INodePlayable obj)
        {
            if (obj.IsTechpriest())
            {
                return;
            }

            if (!this.spawnedPlayables.Contains(obj))
            {
                return;
            }

            // For example, with pointsUsed at 5 and a unit cost of 3, the total drops to 2. Under
            // free deployment the refund is 0, because nothing was charged.
            var cost = obj.GetDeploymentCognitionCost();
            if (this.freeDeployment)
            {
                cost = 0;
            }

            this.SetPointsUsed(this.pointsUsed - cost);

            this.AppendStep(new StepGameObjectHide(obj.Get().gameObject));
            this.spawnedPlayables.Remove(obj);
            this.battleDeployUI.Remove(obj);
            // Hides the unit and moves it far away, to (10000, 10000, 10000), so that it no longer
            // occupies or blocks any grid node.
            this.AddAction(new ActionINodeTeleport(obj, Vector3.one * 10000));
            this.RefreshUICharacters();
            // The area is recomputed after the unit leaves, and the remove prompt is refreshed
            // because the selected unit may now be undeployed.
            this.RefreshArea();
            this.RefreshStartButton();
            this.RefreshRemoveState();
        }

        /// <summary>
        /// Every change to the total goes through here, so the cognition preview in the UI stays in
        /// step with pointsUsed.
        /// </summary>
        private void SetPointsUsed(int value)
        {
            this.pointsUsed = value;

            this.AppendStep(new StepUICognitionPointsPreview(DungeonManager.GetMechanicus(), value));
        }

        /// <summary>
        /// Subscribes every handler on the deploy input context. Each subscription here has a
        /// matching unsubscription in Deactivate, so a handler is never left attached after the
        /// phase.
        /// </summary>
        void ITaskActive.Activate()
        {
            this.AppendStep(new StepCameraSetState(BattleManager.engine3D.containerCamera, CameraContainer.MOD.REINFORCEMENT));

            this.AppendStep(new StepFmodEventPlayOneShot("event:/SFX/M_Sfx_zoom_sur_Ennemies"));

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodeDestroyable>().OnHovered += this.OnHoveredDestroyable;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUI>().OnBtnNodePlayableClicked += this.OnBtnNodePlayableClicked;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUISpawnMechanicus>().OnBtnValidateSpawn += this.OnStartBattle;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterGamepad>().OnDown += this.OnGamepadDown;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterGamepad>().OnUp += this.OnGamepadUp;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUpdate>().OnUpdate += this.OnUpdate;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUINodeControllableAction>().OnBtnSkillPointerEnter += this.OnBtnSkillPointerEnter;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUINodeControllableAction>().OnBtnSkillPointerExit += this.OnBtnSkillPointerExit;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUINodeControllableAction>().OnTimelineTurnEntityPointerEnter += this.OnTimelineTurnEntityPointerEnter;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUINodeControllableAction>().OnTimelineTurnEntityPointerExit += this.OnTimelineTurnEntityPointerExit;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().OnPrev += this.EventPrevPlayable;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().OnNext += this.EventNextPlayable;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().OnUndeploy += this.OnUndeploy;
            // Limits playable hover and selection to the units offered for deployment, and to
            // colliders on the "GameObj" layer.
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().SetConstraints(new HashSet<INodePlayable>(this.spawnablePlayables));
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().SetLayerMask(LayerMask.GetMask("GameObj"));
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().OnHovered += this.OnHoveredPlayable;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().OnSelected += this.OnSelected;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterGridNode>().OnHovered += this.OnHovered;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterGridNode>().OnSelected += this.OnSelected;

            // Forces a cursor-moved event so that hover handlers run at once for whatever is under
            // the pointer.
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterMouse>().TriggerOnCursorMoving();

            this.AddAction(ObjectiveBattle.GetCurrentActiveAction());
        }

        /// <summary>
        /// Undoes Activate. It unsubscribes every handler, clears the playable constraints, and
        /// sets the layer mask back to -1, which selects every layer in Unity. It also hides the
        /// cursor, skills, hovers, markers and labels, and resets the cognition preview to 0.
        /// </summary>
        void ITaskActive.Deactivate()
        {
            BlackboxManager.Deactivate(TaskConfig.SUBTASK_TYPE.NOOSPHERE);

            this.AppendStep(new StepCameraSetState(BattleManager.engine3D.containerCamera, CameraContainer.MOD.RESTRICTED));

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodeDestroyable>().OnHovered -= this.OnHoveredDestroyable;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUI>().OnBtnNodePlayableClicked -= this.OnBtnNodePlayableClicked;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUISpawnMechanicus>().OnBtnValidateSpawn -= this.OnStartBattle;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterGamepad>().OnDown -= this.OnGamepadDown;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterGamepad>().OnUp -= this.OnGamepadUp;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterGridNode>().OnHovered -= this.OnHovered;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterGridNode>().OnSelected -= this.OnSelected;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUpdate>().OnUpdate -= this.OnUpdate;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUINodeControllableAction>().OnBtnSkillPointerEnter -= this.OnBtnSkillPointerEnter;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUINodeControllableAction>().OnBtnSkillPointerExit -= this.OnBtnSkillPointerExit;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUINodeControllableAction>().OnTimelineTurnEntityPointerEnter -= this.OnTimelineTurnEntityPointerEnter;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterUINodeControllableAction>().OnTimelineTurnEntityPointerExit -= this.OnTimelineTurnEntityPointerExit;

            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().OnPrev -= this.EventPrevPlayable;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().OnNext -= this.EventNextPlayable;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().OnUndeploy -= this.OnUndeploy;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().SetConstraints(null);
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().SetLayerMask(-1);
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().OnHovered -= this.OnHoveredPlayable;
            InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterINodePlayable>().OnSelected -= this.OnSelected;

            this.AppendStep(new StepHUDCursorHide());
            this.AppendStep(new StepUISkillInfoHide());

            this.AppendStep(new StepUISkillsHide(fade: 0.5f));
            this.AppendStep(new StepUICharactersUnSelect(this.selectedPlayable));

            this.AppendStep(new StepHUDINodeUnHover(this.selectedPlayable));
            this.TurnEntityUnHover();

            this.AppendStep(new StepUICognitionPointsPreview(DungeonManager.GetMechanicus(), 0));

            if (this.nodePlayableHovered != null)
            {
                this.AppendStep(new StepHUDINodeUnHover(this.nodePlayableHovered));
            }

            this.AppendStep(new StepHUDGridRadiusNodeHide());

            this.AddAction(ObjectiveBattle.GetCurrentDeactiveAction());

            if (this.lastHoverNodeDestroyable != null)
            {
                this.AppendStep(new StepHUDINodeTextInfoForceHide(this.lastHoverNodeDestroyable));
            }

            // Called without arguments, these clear both controller action prompts.
            ControllerManager.ControllerHelper.SetAction1();
            ControllerManager.ControllerHelper.SetAction2();
        }

        /// <summary>
        /// Top row 1 starts the battle only while the deploy context is current. Top row 2, when
        /// pressed, opens the initiative bar unless it is already open.
        /// </summary>
        private void OnGamepadDown(ControllerManager.CONTROLLER_MAPPING mapping)
        {
            switch (mapping)
            {
                case ControllerManager.CONTROLLER_MAPPING.ACTION_TOP_ROW_1:
                    if (GameContextSystem.HasContext(GameContext<GameContextBattleDeploy>.Instance))
                    {
                        this.OnStartBattle();
                    }
                    break;
                case ControllerManager.CONTROLLER_MAPPING.ACTION_TOP_ROW_2:
                    if (!GameContextSystem.HasContext(GameContext<GameContextBattleControlInitiativeBar>.Instance))
                    {
                        this.OnGamepadInitiativeBarToggle();
                    }
                    break;
            }
        }

        /// <summary>
        /// Releasing top row 2 closes the initiative bar, so the bar stays open only while the
        /// button is held.
        /// </summary>
        private void OnGamepadUp(ControllerManager.CONTROLLER_MAPPING mapping)
        {
            switch (mapping)
            {
                case ControllerManager.CONTROLLER_MAPPING.ACTION_TOP_ROW_2:
                    if (GameContextSystem.HasContext(GameContext<GameContextBattleControlInitiativeBar>.Instance))
                    {
                        this.OnGamepadInitiativeBarToggle();
                    }
                    break;
            }
        }

        /// <summary>
        /// Opens the initiative bar by adding its context layer and moving gamepad focus to the
        /// first timeline entry. If the bar is already open, it closes it instead. It does nothing
        /// outside the deploy context or when the timeline has no entry.
        /// </summary>
        private void OnGamepadInitiativeBarToggle()
        {
            if (!GameContextSystem.HasContext(GameContext<GameContextBattleControlInitiativeBar>.Instance))
            {
                if (!GameContextSystem.HasContext(GameContext<GameContextBattleDeploy>.Instance))
                {
                    return;
                }

                var ui = UIManager.GetUI<UITurnEntities>().GetFirstTurnEnity();
                if (ui == null)
                {
                    return;
                }
                this.AppendStep(new StepGameContextAddLayer(GameContext<GameContextBattleControlInitiativeBar>.Instance));
                this.AppendStep(new StepGamepadSelectObject(ui.btnGamepad));

                return;
            }

            this.AppendStep(new StepGameContextRemoveLayer(GameContext<GameContextBattleControlInitiativeBar>.Instance));
            this.AppendStep(new StepGamepadSelectObject(null));
        }

        /// <summary>
        /// Changes the selected unit and updates the UI and HUD to match. Selecting the current
        /// unit again does nothing.
        /// </summary>
        private void Select(INodePlayable nodePlayable)
        {
            if (this.selectedPlayable == nodePlayable)
            {
                return;
            }

            // unselect previous
            if (this.selectedPlayable != null)
            {
                this.AppendStep(new StepUICharactersUnSelect(this.selectedPlayable));
                this.AppendStep(new StepHUDINodeUnHover(this.selectedPlayable));
            }

            // select
            this.selectedPlayable = nodePlayable;

            this.RefreshRemoveState();

            this.AppendStep(new StepUISkillsShow(this.selectedPlayable));
            this.AppendStep(new StepUICharactersSelect(this.selectedPlayable));
            this.battleDeployUI.OnUnitSelected(this.selectedPlayable);
            this.AppendStep(new StepHUDINodeHover(this.selectedPlayable));
            this.RefreshCursor(this.lastGridNodeHovered);

            // If the remembered node cannot hold the newly selected unit, for example a larger
            // unit at a cramped edge, the cursor is hidden and the node forgotten, so a click
            // cannot place it there.
            if (this.lastGridNodeHovered == null || !this.CanSpawn(nodePlayable, this.lastGridNodeHovered))
            {
                this.AppendStep(new StepHUDCursorHide());
                this.lastGridNodeHovered = null;
            }
        }

        /// <summary>
        /// Subscribed to the per-frame update in Activate, and it drives the routine object each
        /// frame.
        /// </summary>
        private void OnUpdate()
        {
            this.routine.Update();
        }

        /// <summary>
        /// refresh the spawnable area by cumulating the grid nodes of all spawn areas
        /// </summary>
        private void RefreshArea()
        {
            // Pending pathfinding graph updates are flushed first, so node walkability reflects
            // recent moves before the area is rebuilt.
            AstarPath.active.FlushGraphUpdates();

            if (!this.overrideAvailableGridNodes)
            {
                // Rebuilds the set as the union of the nodes of every spawn area. Each spawner is
                // first given a refresh action.
                this.availableGridNodes.Clear();

                foreach (var spawner in SearchIAreaSpawnFactory.GetAll())
                {
                    this.AddAction(new ActionIAreaSpawnRefreshGridNode(spawner));
                    this.availableGridNodes.UnionWith(spawner.GetGridNodes());
                }
            }

            // Nodes blocked by barriers and barrier walls are taken out, whether the set was
            // rebuilt or supplied through the override.
            foreach (var barrier in SearchNodeBarrierFactory.GetAll())
            {
                foreach (var gridNode in barrier.data.GetUnwalkableNodes())
                {
                    this.availableGridNodes.Remove(gridNode);
                }
            }

            foreach (var barrierWall in SearchNodeBarrierWallFactory.GetAll())
            {
                foreach (var gridNode in barrierWall.data.GetUnwalkableNodes())
                {
                    this.availableGridNodes.Remove(gridNode);
                }
            }

            var positions = new List<Vector3>();
            foreach (var availableGridNode in this.availableGridNodes)
            {
                positions.Add(availableGridNode.Position);
            }

            // The centroid of the available node positions, flattened to y = 0, becomes the camera
            // target that Execute uses.
            var barycenter = positions.FindCentroid();
            barycenter.y = 0;

            // show hud
            this.centerCameraPosition = barycenter;
            // The previous highlight is hidden before the updated set is shown in the default
            // spawn color.
            this.AppendStep(new StepHUDGridRadiusNodeHide());
            this.AppendStep(new StepHUDGridRadiusNodeShow(availableGridNodes, node => node.SetColor(ColorConstant.defaultSpawnColor)));
        }

        /// <summary>
        /// Highlights the unit behind a hovered timeline entry. Entries that are not controllable
        /// turn entities, or that have no unit, are ignored.
        /// </summary>
        private void OnTimelineTurnEntityPointerEnter(ITurnEntity turnEntity)
        {
            var turnEntityControllable = turnEntity as TurnEntityControllable;
            if (turnEntityControllable == null)
            {
                return;
            }

            var nodeControllable = turnEntityControllable.NodeControllable;
            if (nodeControllable == null)
            {
                return;
            }

            // Any earlier highlight is cleared first, so only one marker and label are shown at a
            // time.
            if (this.lastNodeTurnEntityHover != null)
            {
                this.TurnEntityUnHover();
            }

            this.TurnEntityHover(nodeControllable);
        }

        private void OnTimelineTurnEntityPointerExit(ITurnEntity turnEntity)
        {
            this.TurnEntityUnHover();
        }

        /// <summary>
        /// Hides both markers and, for destroyables, the health bar and name label. It returns
        /// early when nothing is highlighted.
        /// </summary>
        private void TurnEntityUnHover()
        {
            if (this.lastNodeTurnEntityHover == null)
            {
                return;
            }

            this.AppendStep(new StepGameObjectHide(this.vfxTurnEntityHoverRed.gameObject));
            this.AppendStep(new StepGameObjectHide(this.vfxTurnEntityHoverBlue.gameObject));

            var nodeDestroyable = this.lastNodeTurnEntityHover as INodeDestroyable;
            if (nodeDestroyable != null)
            {
                this.AppendStep(new StepHUDINodeDestroyableHealthHide(nodeDestroyable));
                this.AppendStep(new StepHUDINodeTextInfoForceHide(nodeDestroyable));
            }

            this.lastNodeTurnEntityHover = null;
        }

        private void TurnEntityHover(INodeControllable nodeControllable)
        {
            if (nodeControllable == null)
            {
                return;
            }

            // Snaps the camera instantly to the hovered unit before showing its marker.
            this.AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, nodeControllable.GetCenterPosition()).SetInstant());

            if (!nodeControllable.IsMechanicus())
            {
                this.vfxTurnEntityHoverRed.transform.position = nodeControllable.GetCenterPosition();
                this.AppendStep(new StepGameObjectShow(this.vfxTurnEntityHoverRed.gameObject));
            }
            else
            {
                this.vfxTurnEntityHoverBlue.transform.position = nodeControllable.GetCenterPosition();
                this.AppendStep(new StepGameObjectShow(this.vfxTurnEntityHoverBlue.gameObject));
            }

            var nodeDestroyable = nodeControllable as INodeDestroyable;
            if (nodeDestroyable != null)
            {
                this.AppendStep(new StepHUDINodeDestroyableHealthShow(nodeDestroyable));
                this.AppendStep(new StepHUDINodeTextInfoShow(nodeDestroyable).SetLine1(nodeDestroyable.GetName(), ColorConstant.msgActionStandard));
            }

            this.lastNodeTurnEntityHover = nodeControllable;
        }

        private void OnBtnNodePlayableClicked(INodePlayable nodePlayable)
        {
            this.Select(nodePlayable);
        }

        /// <summary>
        /// Handles the grid cursor. While a playable is hovered, or when the node is outside the
        /// area, the cursor is hidden. Otherwise the node is remembered and the deploy prompt is
        /// shown only if the selected unit fits there.
        /// </summary>
        private void OnHovered(GridNode gridNode)
        {
            if (this.nodePlayableHovered != null)
            {
                this.RefreshCursor(null);
                return;
            }

            if (!this.InArea(gridNode))
            {
                ControllerManager.ControllerHelper.SetAction1();

                this.RefreshCursor(null);
                return;
            }

            var abovegGridNode = gridNode;
            this.lastGridNodeHovered = abovegGridNode;
            this.RefreshCursor(this.lastGridNodeHovered);

            if (this.CanSpawn(this.selectedPlayable, this.lastGridNodeHovered))
            {
                ControllerManager.ControllerHelper.SetAction1(ScriptLocalization.DlcHeretek.ActionDeploy, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);
            }
            else
            {
                ControllerManager.ControllerHelper.SetAction1();
            }

        }

        /// <summary>
        /// Returns the destination if the selected unit fits there. Otherwise it tries the bottom
        /// neighbour and then the bottom-left neighbour. It returns null when none of the three
        /// fits.
        /// </summary>
        private GridNode GetNearestGridNode(GridNode destination)
        {
            if (this.CanSpawn(this.selectedPlayable, destination))
            {
                return destination;
            }

            if (this.CanSpawn(this.selectedPlayable, destination.GetRawNode(GridConfigSquare.bottom)))
            {
                return destination.GetRawNode(GridConfigSquare.bottom);
            }

            if (this.CanSpawn(this.selectedPlayable, destination.GetRawNode(GridConfigSquare.bottomLeft)))
            {
                return destination.GetRawNode(GridConfigSquare.bottomLeft);
            }

            return null;
        }

        /// <summary>
        /// Null hides the cursor. Otherwise the cursor is drawn with the selected unit's renderer,
        /// size and center offset, so selectedPlayable must not be null in that case.
        /// </summary>
        private void RefreshCursor(GridNode gridNode)
        {
            if (gridNode == null)
            {
                this.AppendStep(new StepHUDCursorHide());
            }
            else
            {
                var center = this.selectedPlayable.Get().GetCenterOffset();
                // The look-at point is the node position plus the unit's forward vector, kept at
                // the node's height, so the preview faces the same way as the unit.
                Vector3 forward = gridNode.Position + this.selectedPlayable.Get().transform.forward;
                forward.y = gridNode.Position.y;

                var color = ColorConstant.defaultWorldColor;

                this.AppendStep(new StepHUDCursorShow(gridNode.Position, this.selectedPlayable.GetNodeRenderer(), forward, center, this.selectedPlayable.GetSize(), color));
            }
        }

        /// <summary>
        /// Places the selected unit on the clicked node after a chain of guards. Most failures give
        /// error feedback, but a click on a node held by an active living unit returns silently.
        /// </summary>
        private void OnSelected(GridNode gridNode)
        {
            // cancel
            if (gridNode == null)
            {
                this.CancelSelect();
                return;
            }

            // double check
            foreach (var entity in SearchINodeControllableFactory.GetAllActiveAlive())
            {
                if (!entity.GetGridNodes().Contains(gridNode))
                {
                    continue;
                }

                return;
            }

            // Unselect if not hovered
            if (this.lastGridNodeHovered == null)
            {
                this.CancelSelect();
                return;
            }

            if (this.nodePlayableHovered != null)
            {
                this.CancelSelect();
                return;
            }

            // if not in area
            if (!this.InArea(gridNode))
            {
                this.CancelSelect();
                return;
            }

            if (!this.CanSpawn(this.selectedPlayable, this.lastGridNodeHovered))
            {
                this.CancelSelect();
                return;
            }

            // Moving a unit that is already placed is exempt from the limit. Only a new unit is
            // refused once the count reaches the limit.
            if (this.limitNbDeployment > 0 && !this.spawnedPlayables.Contains(this.selectedPlayable) && this.spawnedPlayables.Count >= this.limitNbDeployment)
            {
                this.AppendStep(new StepUIErrorMessageMiddleShow(I2LocalizationManager.Format(I2.Loc.ScriptLocalization.Update1.UI_ErrorDeployOnlyOneTroop)));
                this.AddStepError();
                return;
            }

            // check if the unit we want to deploy can be paid
            int? targetCost = this.HasEnoughCognitionPointToDeploy(this.selectedPlayable);
            if (targetCost == null)
            {
                this.AppendStep(new StepUIErrorMessageMiddleShow(I2.Loc.ScriptLocalization.UI.ErrorNotEnoughCognition));
                this.CancelSelect();
                return;
            }

            this.SetPointsUsed(this.pointsUsed + targetCost.Value);

            if (!string.IsNullOrEmpty(this.selectedPlayable.GetSfxSelection()))
            {
                this.AppendStep(new StepFmodEventPlayOneShotAttached(this.selectedPlayable.GetSfxSelection(), BattleManager.engine3D.containerCamera.gameObject));
            }

            // spawn
            this.selectedPlayable.Get().gameObject.SafePlayOneShotAttached("event:/UI/M_UI_validation_Placement_personnages_avant_Fight");
            // The unit is recorded, shown and teleported to the remembered hovered node, not
            // necessarily the clicked node. The area, panel and prompts are then refreshed.
            this.spawnedPlayables.Add(this.selectedPlayable);
            this.battleDeployUI.Spawn(this.selectedPlayable);
            this.AppendStep(new StepGameObjectShow(this.selectedPlayable.Get().gameObject));
            this.AddAction(new ActionINodeTeleport(this.selectedPlayable, this.lastGridNodeHovered.Position));
            this.RefreshUICharacters();
            this.RefreshArea();
            this.RefreshStartButton();

            this.AppendStep(new StepHUDCursorHide());
            ControllerManager.ControllerHelper.SetAction1();

            this.RefreshRemoveState();
        }

        /// <summary>
        /// Shows the undeploy prompt only for a troop that is already placed. Other units get the
        /// prompt cleared, matching Remove, which refuses techpriests.
        /// </summary>
        private void RefreshRemoveState()
        {
            if (this.selectedPlayable.IsTroop() && this.spawnedPlayables.Contains(this.selectedPlayable))
            {
                ControllerManager.ControllerHelper.SetAction2(ScriptLocalization.DlcHeretek.ActionUndeploy, I2LocalizationConfig.GLOBAL_ACTION.G_CANCEL);
                return;
            }
            ControllerManager.ControllerHelper.SetAction2();
        }

        /// <summary>
        /// Returns the extra cost of placing the unit. For example, with pointsUsed at 4 and a cost
        /// of 3, the player must hold 7 tactical points for the result to be 3; otherwise the
        /// result is null.
        /// </summary>
        private int? HasEnoughCognitionPointToDeploy(INodePlayable playable)
        {
            // if the unit is already spawned we have already paid
            if (this.spawnedPlayables.Contains(playable))
            {
                return 0;
            }

            if (this.freeDeployment)
            {
                return 0;
            }

            int targetCost = playable.GetDeploymentCognitionCost();
            if (DungeonManager.GetMechanicus().HasTacticalPoint(this.pointsUsed + targetCost))
            {
                return targetCost;
            }

            return null;
        }

        /// <summary>
        /// Every rejected placement in OnSelected ends here with error feedback. The current
        /// selection is not changed.
        /// </summary>
        private void CancelSelect()
        {
            this.AddStepError();
        }

        private void OnBtnSkillPointerEnter(ISkill skill)
        {
            this.AppendStep(new StepUISkillInfoShow(skill));
        }

        private void OnBtnSkillPointerExit(ISkill skill)
        {
            this.AppendStep(new StepUISkillInfoHide());
        }

        /// <summary>
        /// Undeploys the selected unit through Remove, which applies the techpriest and not-placed
        /// checks.
        /// </summary>
        private void OnUndeploy()
        {
            if (this.selectedPlayable == null)
            {
                return;
            }

            this.Remove(this.selectedPlayable);
        }

        /// <summary>
        /// Steps backwards through the offered units and wraps from the first to the last. For
        /// example, with 3 units, index 0 goes to 2.
        /// </summary>
        private void EventPrevPlayable()
        {
            var all = this.spawnablePlayables.ToList();

            var index = all.IndexOf(this.selectedPlayable);
            if (index == 0)
            {
                index = all.Count - 1;
            }
            else
            {
                index--;
            }

            this.Select(all[index]);

            // The camera is centered only on units that are placed, because units not yet placed
            // are hidden far away.
            if (this.spawnedPlayables.Contains(all[index]))
            {
                this.AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, all[index].GetCenterPosition(), 2));
            }
        }

        /// <summary>
        /// Steps forwards and wraps from the last to the first when there is more than one unit.
        /// For example, with 3 units, index 2 goes to 0. With one unit the index stays put.
        /// </summary>
        private void EventNextPlayable()
        {
            var all = this.spawnablePlayables.ToList();

            var index = all.IndexOf(this.selectedPlayable);
            if (index < all.Count - 1)
            {
                index++;
            }
            else
            {
                if (all.Count > 1)
                {
                    index = 0;
                }
            }

            this.Select(all[index]);

            if (this.spawnedPlayables.Contains(all[index]))
            {
                // Center camera
                this.AppendStep(new StepCameraCenter(BattleManager.engine3D.containerCamera, all[index].GetCenterPosition(), 2));
            }
        }

        /// <summary>
        /// Swaps the name label to the newly hovered destroyable. Null clears the label, and
        /// hovering the same one again changes nothing.
        /// </summary>
        private void OnHoveredDestroyable(INodeDestroyable nodeDestroyable)
        {
            // avoid flickering cursor
            this.AppendStep(new StepHUDCursorHide());

            if (this.lastHoverNodeDestroyable == nodeDestroyable)
            {
                return;
            }

            if (this.lastHoverNodeDestroyable != null)
            {
                this.AppendStep(new StepHUDINodeTextInfoForceHide(this.lastHoverNodeDestroyable));
            }

            this.lastHoverNodeDestroyable = nodeDestroyable;
            if (this.lastHoverNodeDestroyable != null)
            {
                this.AppendStep(new StepHUDINodeTextInfoShow(this.lastHoverNodeDestroyable).SetLine1(this.lastHoverNodeDestroyable.GetName(), ColorConstant.msgActionStandard));
            }
        }

        /// <summary>
        /// Tracks the hovered playable. The selected unit is never hover-highlighted, because
        /// Select already shows its hover state.
        /// </summary>
        private void OnHoveredPlayable(INodePlayable nodePlayable)
        {
            // avoid flickering cursor
            this.AppendStep(new StepHUDCursorHide());

            if (this.selectedPlayable == nodePlayable)
            {
                return;
            }

            // The previous hover is cleared whenever the pointer leaves or moves to a different
            // unit, before the new one is stored and highlighted.
            if (nodePlayable == null || nodePlayable != this.nodePlayableHovered)
            {
                this.UnHoverPlayable(this.nodePlayableHovered);
            }

            this.nodePlayableHovered = nodePlayable;

            this.HoverPlayable(this.nodePlayableHovered);
        }

        /// <summary>
        /// With nothing hovered, the grid hover is re-triggered at the mouse position so that the
        /// placement cursor comes back. The select prompt is shown only for units owned by the
        /// Mechanicus player.
        /// </summary>
        private void HoverPlayable(INodePlayable nodePlayable)
        {
            if (this.selectedPlayable == nodePlayable)
            {
                ControllerManager.ControllerHelper.SetAction1();
                return;
            }

            // Cursor
            if (this.nodePlayableHovered == null)
            {
                this.AppendStep(new StepInputInterpreterTriggerOnHovered<InputContextDeployMechanicusEntities, InputInterpreterGridNode>(InputManager.Get<InputContextDeployMechanicusEntities, InputInterpreterMouse>().GetCursorPosition()));
                return;
            }

            // Hover
            this.AppendStep(new StepHUDINodeHover(nodePlayable));

            if (nodePlayable.GetNodePlayer() == DungeonManager.GetMechanicus())
            {
                ControllerManager.ControllerHelper.SetAction1(ScriptLocalization.DlcHeretek.ActionSelectUnit, I2LocalizationConfig.GLOBAL_ACTION.G_SUBMIT);
            }
            else
            {
                ControllerManager.ControllerHelper.SetAction1();
            }
        }

        /// <summary>
        /// Skips the selected unit and the case where nothing was hovered, so that the selected
        /// unit's highlight is not removed.
        /// </summary>
        private void UnHoverPlayable(INodePlayable nodePlayable)
        {
            if (this.selectedPlayable == nodePlayable)
            {
                return;
            }

            if (this.nodePlayableHovered == null)
            {
                return;
            }

            this.AppendStep(new StepHUDINodeUnHover(nodePlayable));
        }

        /// <summary>
        /// Clicking a unit selects it, and clicking the selected unit again does nothing.
        /// </summary>
        void OnSelected(INodePlayable nodePlayable)
        {
            if (nodePlayable == this.selectedPlayable)
            {
                return;
            }

            this.Select(nodePlayable);

            // avoid flickering
            this.AppendStep(new StepHUDCursorHide());
        }

        /// <summary>
        /// Ends the phase from the panel button, the validate input or the gamepad. It sets end to
        /// release Execute and hides the deployment control UI.
        /// </summary>
        private void OnStartBattle()
        {
            this.end = true;
            UIManager.GetUI<UIControl>().HideDeployment();

            // Classement vulkan puis le reste
            var list = new List<INodePlayable>();
            // Two passes order the list with techpriests first, then every other placed unit, each
            // pass keeping set order.
            foreach (var playable in this.spawnedPlayables)
            {
                if (playable is NodeTechpriest)
                {
                    list.Add(playable);
                }
            }
            foreach (var playable in this.spawnedPlayables)
            {
                if (!(playable is NodeTechpriest))
                {
                    list.Add(playable);
                }
            }

            // The callback runs at once, before Execute resumes and before any unit is activated
            // or added to the turn order.
            if (this.OnEnd != null)
            {
                this.OnEnd(list);
            }
        }

        /// <summary>
        /// Reports whether the unit can stand with its anchor on the destination. Null for either
        /// argument gives false. Every node of its footprint there must be walkable and inside the
        /// area.
        /// </summary>
        private bool CanSpawn(INodePlayable playable, [JetBrains.Annotations.CanBeNull] GridNode destination)
        {
            if (playable == null || destination == null)
            {
                return false;
            }

            // playable spawns on hover position
            {
                if (!SearchNodeConstraints.CanGoOnGridNode(playable, destination))
                {
                    return false;
                }


                foreach (var gridNode in playable.GetGridNodes(destination))
                {
                    if (!SearchNodeConstraints.CanGoOnGridNode(playable, destination))
                    {
                        return false;
                    }
                    if (!gridNode.Walkable)
                    {
                        return false;
                    }

                    if (!this.InArea(gridNode))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// A node is in the area if it is in the available set or in the selected unit's current
        /// footprint. The second case lets a placed unit move onto cells that overlap its present
        /// position.
        /// </summary>
        private bool InArea(GridNode gridNode)
        {
            if (gridNode == null)
            {
                return false;
            }

            foreach (var playable in this.spawnablePlayables)
            {
                if (this.selectedPlayable == playable)
                {
                    if (this.selectedPlayable.GetGridNodes().Contains(gridNode))
                    {
                        return true;
                    }
                }
            }

            if (this.availableGridNodes.Contains(gridNode))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds the character bar from the Mechanicus units already in battle and not dead, plus
        /// those placed in this phase, with techpriests listed before the rest.
        /// </summary>
        private void RefreshUICharacters()
        {
            var pointToDisplay = new List<INodePlayable>(DungeonManager.GetMechanicusPlayableInBattleNotDead());
            pointToDisplay.AddRange(this.spawnedPlayables);

            var list = new List<INodePlayable>();
            foreach (var playable in pointToDisplay)
            {
                if (playable is NodeTechpriest)
                {
                    list.Add(playable);
                }
            }
            foreach (var playable in pointToDisplay)
            {
                if (!(playable is NodeTechpriest))
                {
                    list.Add(playable);
                }
            }

            this.AppendStep(new StepUICharactersSet(list));
        }

        private void RefreshStartButton()
        {

        }
    }
}

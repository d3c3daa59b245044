/*
 * Runs the idle exploration state in the dungeon. Initialize sets up a pan-only camera, waits for
 * the timeline to empty, collects the interactable room tiles and highlights the first one for
 * gamepad players. Activate switches the input and game contexts and subscribes handlers that move
 * the gamepad highlight, confirm a room, trigger events, open the pause menu or canticles,
 * evacuate or skip the tutorial; Deactivate removes all of them. hoveredRoomTile and roomTiles are
 * the state shared by every navigation handler. Longer actions run as child tasks started through
 * StartBlackboxRoutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZenveVik.AssetLibrary;
using ZenveVik.GameSystems.Contexts;
using ZenveVik.Inputs;
using ZenveVik.Utils.YieldInstruction;
using I2.Loc;
using Mechanicus.Config.I2Localization;
using Mechanicus.Contexts;
using Mechanicus.Data;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Dungeon.UI;
using Mechanicus.Saves;
using Mechanicus.UI.Window;
using UnityEngine;
using DungeonManager = Mechanicus.Dungeon.Data.Level.DungeonManager;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskExploIdle :
        Task,
        ITaskActive,
        ITaskInitializable
    {
        /// <summary>
        /// Raised by GoToArkMechanicus just before the return task starts, with the current mission
        /// and the number of canticles used so far. Being static, one subscription hears
        /// evacuations from every instance of this task.
        /// </summary>
        public static event Action<Mission, int> OnMissionEvacute;

        /// <summary>
        /// Tile highlighted by gamepad navigation. It stays null under other controller types
        /// because SelectRoomTile returns before touching it, and while it is null OnNext, OnPrev
        /// and OnRoomMove do nothing.
        /// </summary>
        private RoomTile       hoveredRoomTile;
        /// <summary>
        /// Interactable tiles in the order the map returns them, filled once in Initialize; OnNext
        /// and OnPrev cycle through this order.
        /// </summary>
        private List<RoomTile> roomTiles = new List<RoomTile>();

        IEnumerator ITaskInitializable.Initialize()
        {
            BlackboxManager.SetCamera(DungeonManager.engine3D.containerCamera);
            BlackboxManager.cameraTask
                .SetActiveMove(true)
                .SetActiveZoom(false)
                .SetActiveRotation(false)
                .SetGamepadVirtualPositionSpeed(new Vector2(14, 21));

            BlackboxManager.ActiveCamera();

            // Tiles are collected only after the queued timeline steps finish, so the CanInteract
            // checks see the state those steps leave behind.
            yield return WaitUntilTimelineEmpty.Default;

            foreach (RoomTile roomTile in DungeonManager.map.GetRoomTiles())
            {
                // Tiles that cannot be interacted with are left out, so gamepad cycling never
                // lands on them.
                if (!roomTile.CanInteract())
                {
                    continue;
                }

                roomTiles.Add(roomTile);
            }

            // With no interactable tile FirstOrDefault gives null and nothing is highlighted; with
            // a non-gamepad controller this call does nothing at all.
            SelectRoomTile(roomTiles.FirstOrDefault());
        }

        public override IEnumerator Execute()
        {
            // The outer step only appends the cognition points update when it runs, so the update
            // joins the timeline at that point rather than being queued at once.
            AppendStep(new StepCallMethod(() =>
            {
                AppendStep(new StepUICognitionPointsUpdate(DungeonManager.GetMechanicus()));
            })
            );

            yield break;
        }

        #region ITaskActive

        void ITaskActive.Activate()
        {
            // Contexts are switched through timeline steps, so they take effect in order with the
            // other queued steps instead of immediately.
            AppendStep(new StepInputContext<InputContextExploIdle>());
            AppendStep(new StepGameContext(GameContext<GameContextExplorationIdle>.Instance));
            AppendStep(new StepCallMethod(() =>
            {
                // Looks up the room the Mechanicus party stands in; an unfinished glyph event
                // there sets the controller action prompt to the glyph label. The scan stops at
                // the first such event, or at the first node whose event is null.
                RoomTile room = DungeonManager.map.GetRoom(DungeonManager.GetMechanicus().data.room);
                if (room == null)
                {
                    return;
                }

                foreach (INodeDungeonEvent nodeDungeonEvent in room.GetNodeEvents())
                {
                    DungeonEvent dungeonEvent = nodeDungeonEvent.GetDungeonEvent();
                    if (dungeonEvent == null)
                    {
                        return;
                    }

                    if (dungeonEvent.type == DungeonEvent.TYPE.GLYPH && !nodeDungeonEvent.IsEnded)
                    {
                        ControllerManager.ControllerHelper.SetAction2(ScriptLocalization.Update1.Glyph_Event_Name, I2LocalizationConfig.GLOBAL_ACTION.G_ACTION_TOP_ROW_2);
                        return;
                    }
                }
            })
            );

            // Each subscription has a matching removal in Deactivate; without it the handler would
            // run once more for every later activation.
            ControllerManager.OnControllerTypeChange          += OnControllerTypeChange;
            InputManager.Get<InputContextExploIdle, InputInterpreterUIExploIdle>().OnRoomMove             += OnRoomMove;
            InputManager.Get<InputContextExploIdle, InputInterpreterUIExploIdle>().OnNext                 += OnNext;
            InputManager.Get<InputContextExploIdle, InputInterpreterUIExploIdle>().OnPrev                 += OnPrev;
            InputManager.Get<InputContextExploIdle, InputInterpreterUI>().OnMissionCancel                 += OnMissionCancel;
            InputManager.Get<InputContextExploIdle, InputInterpreterUI>().OnSkipTutorial                  += OnSkipTutorial;
            InputManager.Get<InputContextExploIdle, InputInterpreterUIExploIdle>().OnEventTriggered       += OnEventTriggered;
            InputManager.Get<InputContextExploIdle, InputInterpreterUI>().OnBtnMenuClicked                += OnBtnMenuClicked;
            InputManager.Get<InputContextExploIdle, InputInterpreterUICanticle>().OnCanticleOpenTriggered += OnOpenCanticle;
        }

        void ITaskActive.Deactivate()
        {
            // The camera is switched off on deactivation only for gamepad; other controller types
            // leave it running.
            if (ControllerManager.GetControllerType() == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                BlackboxManager.DeactiveCamera();
            }

            // Reverses Activate: input goes to the empty context, and the game contexts are reset
            // before the empty game context is set.
            AppendStep(new StepInputContext<InputContextNone>());
            AppendStep(new StepGameContextReset());
            AppendStep(new StepGameContext(GameContext<GameContextNone>.Instance));

            ControllerManager.OnControllerTypeChange          -= OnControllerTypeChange;
            InputManager.Get<InputContextExploIdle, InputInterpreterUIExploIdle>().OnRoomMove             -= OnRoomMove;
            InputManager.Get<InputContextExploIdle, InputInterpreterUIExploIdle>().OnNext                 -= OnNext;
            InputManager.Get<InputContextExploIdle, InputInterpreterUIExploIdle>().OnPrev                 -= OnPrev;
            InputManager.Get<InputContextExploIdle, InputInterpreterUI>().OnMissionCancel                 -= OnMissionCancel;
            InputManager.Get<InputContextExploIdle, InputInterpreterUI>().OnSkipTutorial                  -= OnSkipTutorial;
            InputManager.Get<InputContextExploIdle, InputInterpreterUIExploIdle>().OnEventTriggered       -= OnEventTriggered;
            InputManager.Get<InputContextExploIdle, InputInterpreterUI>().OnBtnMenuClicked                -= OnBtnMenuClicked;
            InputManager.Get<InputContextExploIdle, InputInterpreterUICanticle>().OnCanticleOpenTriggered -= OnOpenCanticle;
        }

        #endregion

        #region Logic

        /// <summary>
        /// Going to gamepad re-highlights a tile and recenters the camera; going away calls
        /// OnRoomExit on every tile. hoveredRoomTile is not cleared in that case, so the same tile
        /// comes back when the gamepad is used again.
        /// </summary>
        void OnControllerTypeChange(ControllerManager.CONTROLLER_TYPE type)
        {
            if (type == ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                InputInterpreterGamepadCamera.ResetVirtualPosition();
                // hoveredRoomTile is cleared first so SelectRoomTile does not return early through
                // its equality check; with no remembered room the first room is used.
                RoomTile rememberedRoomTile = hoveredRoomTile ?? roomTiles.FirstOrDefault();
                hoveredRoomTile = null;
                SelectRoomTile(rememberedRoomTile);
            }
            else
            {
                foreach (RoomTile roomTile in roomTiles)
                {
                    roomTile.OnRoomExit();
                }
            }
        }

        /// <summary>
        /// Gamepad only. Picking the current tile again does nothing, so the camera is not
        /// recentered; otherwise the old tile gets OnRoomExit, the new one OnRoomEnter, and the
        /// camera jumps toward the new tile.
        /// </summary>
        void SelectRoomTile(RoomTile roomTile)
        {
            if (ControllerManager.GetControllerType() != ControllerManager.CONTROLLER_TYPE.GAMEPAD)
            {
                return;
            }

            if (hoveredRoomTile == roomTile)
            {
                return;
            }

            if (hoveredRoomTile != null)
            {
                hoveredRoomTile.OnRoomExit();
            }

            hoveredRoomTile = roomTile;

            // Passing null clears the highlight without moving the camera.
            if (hoveredRoomTile != null)
            {
                hoveredRoomTile.OnRoomEnter();

                RoomTile roomMechanicusTile = DungeonManager.map.GetRoom(DungeonManager.GetMechanicus().data.room);

                // The target is 80% of the way from the party's room to the hovered tile, at
                // ground height: party at (0, 5, 0) and tile at (10, 5, 20) give (8, 0, 16).
                Vector3 targetPosition = Vector3.Lerp(roomMechanicusTile.transform.position, hoveredRoomTile.transform.position, 0.8f);
                targetPosition.y = 0;

                AppendStep(new StepCameraCenter(DungeonManager.engine3D.containerCamera, targetPosition, 0, 10, InputInterpreterGamepadCamera.ResetVirtualPosition).SetInstant());
            }
        }

        private void OnRoomMove()
        {
            if (hoveredRoomTile == null)
            {
                return;
            }

            // Confirms the highlighted tile as the chosen room.
            hoveredRoomTile.OnRoomSelected();
        }

        private void OnNext()
        {
            if (hoveredRoomTile == null)
            {
                return;
            }

            // Wraps from last to first: with 3 tiles, index 2 becomes 3 and resets to 0. A tile
            // missing from the list gives -1, which also lands on 0.
            int index = roomTiles.IndexOf(hoveredRoomTile);
            index++;

            if (index >= roomTiles.Count)
            {
                index = 0;
            }

            SelectRoomTile(roomTiles[index]);
        }

        private void OnPrev()
        {
            if (hoveredRoomTile == null)
            {
                return;
            }

            int index = roomTiles.IndexOf(hoveredRoomTile);
            // Wraps from first to last: with 3 tiles, index 0 becomes -1 and resets to 2.
            index--;

            if (index < 0)
            {
                index = roomTiles.Count - 1;
            }

            SelectRoomTile(roomTiles[index]);
        }

        private void OnMissionCancel()
        {
            // Evacuation is handled only in the NONE and DUNGEON test modes; every other mode
            // ignores the input.
            switch (DungeonManager.testMod)
            {
                case DungeonManager.TEST_MOD.NONE:
                case DungeonManager.TEST_MOD.DUNGEON:
                    StartBlackboxRoutine(GoToArkMechanicus());
                    break;
            }
        }

        private void OnSkipTutorial()
        {
            // The tutorial skip works only outside every test mode.
            switch (DungeonManager.testMod)
            {
                case DungeonManager.TEST_MOD.NONE:
                    StartBlackboxRoutine(SkipTutorial());
                    break;
            }
        }

        private IEnumerator GoToArkMechanicus()
        {
            // Observers hear of the evacuation before the return task starts, and that task
            // receives the mission as FAILED.
            OnMissionEvacute?.Invoke(DungeonManager.mission, DungeonManager.canticlesUsed.Count);
            yield return Execute(new TaskExploGoToArkMechanicus(MissionData.MISSION_STATE.FAILED, true));
        }

        private IEnumerator SkipTutorial()
        {
            yield return Execute(new TaskSkipTutorial());
        }

        private void OnEventTriggered(INodeDungeonEvent nodeEvent)
        {
            StartBlackboxRoutine(TriggerEvent(nodeEvent));
        }

        private IEnumerator TriggerEvent(INodeDungeonEvent nodeEvent)
        {
            yield return Execute(new TaskINodeDungeonEventTrigger(nodeEvent));
        }

        private void OnBtnMenuClicked()
        {
            // Input is turned off and the pause layer pushed before the window opens; this task
            // does not restore either one.
            InputManager.SetProviderActive(false);
            GameContextSystem.AddLayer(GameContext<GameContextDungeonPauseMenu>.Instance);
            UIManager.windowManager.Open<UIWindowMenuPauseDungeon>();
        }

        private void OnOpenCanticle()
        {
            StartBlackboxRoutine(OpenCanticle());
        }

        private IEnumerator OpenCanticle()
        {
            // Only canticles not yet in canticlesUsed are offered. After the view ends, a fresh
            // TaskExploIdle runs, which collects the tiles and subscribes its handlers again.
            yield return Execute(new TaskExploCanticleView(DungeonManager.canticles.FindAll(c => !DungeonManager.canticlesUsed.Contains(c))));
            yield return Execute(new TaskExploIdle());
        }

        #endregion Logic
    }
}

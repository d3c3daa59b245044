/*
 * Refreshes the exploration state after something has happened in the dungeon. It autosaves in
 * ironman mode, then plays a pending dungeon event's victory actions and dialog and stops there.
 * Without a pending event, it auto-runs at most one node event of the party's room. Only if none
 * runs does it check DUNGEON_IDLE cinematics, refresh the room tiles and enter TaskExploIdle.
 */
using System.Collections;
using ZenveVik.Inputs;
using ZenveVik.Utils.YieldInstruction;
using I2.Loc;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Helpers;
using Mechanicus.Dungeon.Input;
using Mechanicus.Dungeon.Timelines;
using Mechanicus.Saves;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskExploRefreshIdle : Task
    {
        /// <summary>
        /// Limits auto-execution to one node event per run; it is reset at the start of each
        /// Execute.
        /// </summary>
        private bool eventTriggered;

        public TaskExploRefreshIdle()
        {
        }

        public override IEnumerator Execute()
        {
            // Ironman games autosave on every refresh of the idle state.
            if (SaveManager.Get().dataArk.Settings.IronmanMod)
            {
                TaskSaveGame.Autosave();
            }

            eventTriggered = false;

            RoomTile room = DungeonManager.map.GetRoom(DungeonManager.GetMechanicus().data.room);

            // A pending dungeon event takes precedence: its victory actions and dialog run, and
            // the rest of the refresh is skipped.
            if (DungeonManager.dungeonEvent != null)
            {
                bool hasVictoryActions = DungeonManager.dungeonEventActionVictory != null;

                if (hasVictoryActions)
                {
                    yield return Execute(new TaskINodeDungeonEventActionTrigger(DungeonManager.dungeonEvent, DungeonManager.dungeonEventActionVictory, true).SetIsFightVictoryAction());
                }

                // The event is checked again because the victory-action task runs in between; the
                // dialog's third argument is true only when there were no victory actions.
                if (DungeonManager.dungeonEvent != null && DungeonManager.dungeonEvent.EventDialog != null)
                {
                    yield return Execute(new TaskExploEventDialog(DungeonManager.dungeonEvent, true, !hasVictoryActions));
                }

                yield break;
            }

            foreach (INodeDungeonEvent nodeEvent in room.GetNodeEvents())
            {
                yield return TriggerEvent(nodeEvent);
            }

            // If an event ran, the cinematic check, the room refresh and TaskExploIdle are all
            // skipped.
            if (eventTriggered)
            {
                yield break;
            }

            yield return Execute(new TaskCinematicCheck(DungeonManager.cinematic, Entities.Cinematic.TRIGGERS.DUNGEON_IDLE));

            yield return Execute(new TaskExploRefreshRooms(DungeonManager.map));
            yield return Execute(new TaskExploIdle());
        }

        private IEnumerator TriggerEvent(INodeDungeonEvent nodeEvent)
        {
            // Nodes A (not auto-executable), B and C (both auto-executable) run only B; C is
            // skipped because the flag is already set.
            if (SearchINodeDungeonEventConstraints.CanAutoExecute(nodeEvent) && !eventTriggered)
            {
                eventTriggered = true;

                yield return Execute(new TaskINodeDungeonEventTrigger(nodeEvent));
            }
        }
    }
}

/*
 * Runs the victory sequence: checks the room's battle-win cinematic, drains the timeline, ends the
 * battle as a win, drains it again, pauses one second, adds the victory action, then leaves the
 * battle.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using ZenveVik.Utils.YieldInstruction;

// ReSharper disable once CheckNamespace

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBattleVictory : Task
    {
        public override IEnumerator Execute()
        {
            yield return Execute(new TaskCinematicCheck(BattleManager.room.cinematic, Cinematic.TRIGGERS.BATTLE_WIN));

            yield return WaitUntilTimelineEmpty.Default;

            yield return Execute(new TaskBattleEnd(true));

            yield return WaitUntilTimelineEmpty.Default;

            yield return new CustomWaitForSeconds(1);

            AddAction(new ActionBattleVictory());

            // In ROOM test mode the task stops here, and the battle room stays loaded because
            // TaskBattleLeave never runs.
            if (DungeonManager.testMod == DungeonManager.TEST_MOD.ROOM)
            {
                yield break;
            }

            yield return Execute(new TaskBattleLeave());
        }
    }
}

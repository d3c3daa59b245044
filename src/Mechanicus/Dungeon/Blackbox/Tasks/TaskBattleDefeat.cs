/*
 * Runs the defeat sequence: waits for the timeline to drain, ends the battle as a loss, drains the
 * timeline again, pauses one second, adds the defeat action, then leaves the battle.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Actions;
using Mechanicus.Dungeon.Blackbox.Tasks;
using ZenveVik.Utils.YieldInstruction;

// ReSharper disable once CheckNamespace

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskBattleDefeat : Task
    {
        public override IEnumerator Execute()
        {
            yield return WaitUntilTimelineEmpty.Default;

            yield return Execute(new TaskBattleEnd(false));

            yield return WaitUntilTimelineEmpty.Default;

            yield return new CustomWaitForSeconds(1);

            AddAction(new ActionBattleDefeat());

            yield return Execute(new TaskBattleLeave());
        }
    }
}

/*
 * Resets the BuffMultiTask state through its Reset method, with no steps or presentation.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;

public class TaskBuffMultiTaskReset : TaskBuff<BuffMultiTask>
{
    public TaskBuffMultiTaskReset() { }

    public override IEnumerator Execute()
    {
        buff.Reset();
        yield break;
    }
}

/*
 * Arms the reanimation buff: it resets reanimationCount to 0 so the full reanimationMax applies
 * again, and sets Reanimate_State to 1, which the revive task sets back to 0.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;

public class TaskBuffReanimationProtocolAdd : TaskBuff<BuffReanimationProtocolBeginTurn>
{
    public TaskBuffReanimationProtocolAdd() { }

    public override IEnumerator Execute()
    {
        buff.reanimationCount = 0;
        AppendStep(new Mechanicus.Dungeon.Timelines.StepINodeAnimateParameter(nodeBuffable, "Reanimate_State", 1f));
        yield break;
    }
}

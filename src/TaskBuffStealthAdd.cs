/*
 * Runs two nested tasks in order: it first removes flayed-one bleeding targets, then turns units
 * toward their closest enemies, passing 180f.
 */
using System.Collections;
using Mechanicus.Data.Constants;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Blackbox.Tasks;

public class TaskBuffStealthAdd : TaskBuff<BuffStealth>
{
    public override IEnumerator Execute()
    {
        yield return Execute(new TaskFlayedOneBleedingTargetRemove());
        yield return Execute(new TaskUnitsLookAtClosestEnemies(180f));
    }
}

/*
 * Grants tactical points to the Mechanicus player by running the point add as a sub-task and then
 * waiting one second, with no gauge checks or appended presentation steps.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

public class TaskBuffPlayerIncreaseCognition<T> : TaskBuff<T> where T : BuffPlayerOnly
{
    private int pointToAdd = 1;

    public TaskBuffPlayerIncreaseCognition(int pointToAdd)
    {
        this.pointToAdd = pointToAdd;
    }

    /// <summary>
    /// Also sets the inherited nodeBuffable field.
    /// </summary>
    public TaskBuffPlayerIncreaseCognition(INodeBuffable nodeBuffable, int pointToAdd)
    {
        this.nodeBuffable = nodeBuffable;
        this.pointToAdd = pointToAdd;
    }

    public override IEnumerator Execute()
    {
        yield return Execute(new TaskNodePlayerTacticalPointAdd(DungeonManager.GetMechanicus(), pointToAdd));
        yield return new WaitForSeconds(1f);
    }
}

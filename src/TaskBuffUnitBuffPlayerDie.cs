/*
 * Removes each of the buff's player buffs from the buffed node's player. It runs one nested remove
 * task per entry, in list order.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

public class TaskBuffUnitBuffPlayerDie : TaskBuff<BuffUnitBuffPlayer>
{
    #region Override Methods
    public override IEnumerator Execute()
    {
        NodePlayer player = nodeBuffable.GetNodePlayer();

        // Each yield return waits for the current removal to finish before the next starts. An
        // empty list removes nothing.
        foreach (var buffPlayer in buff.buffPlayers)
        {
            yield return Execute(new TaskNodePlayerBuffRemove(player, buffPlayer));
        }
    }
    #endregion
}

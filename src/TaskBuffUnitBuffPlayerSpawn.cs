/*
 * Grants each of the buff's player buffs to the buffed node's player. It runs one nested add task
 * per entry, in list order.
 */
using System.Collections;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Data.Buffs;
using Mechanicus.Dungeon.Data.Libraries;
using ZenveVik.AssetLibrary;
using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.Timelines;

public class TaskBuffUnitBuffPlayerSpawn : TaskBuff<BuffUnitBuffPlayer>
{
    #region Override Methods
    public override IEnumerator Execute()
    {
        NodePlayer player = nodeBuffable.GetNodePlayer();

        // Each yield return waits for the current add to finish before the next starts. An empty
        // list adds nothing.
        foreach (var buffPlayer in buff.buffPlayers)
        {
            yield return Execute(new TaskNodePlayerBuffAdd(player, buffPlayer));
        }
    }
    #endregion
}

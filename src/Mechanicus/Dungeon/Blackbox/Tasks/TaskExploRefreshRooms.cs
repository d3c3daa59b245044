/*
 * Asks every room tile of the given map to refresh its event state, then yields once.
 * TaskExploRefreshIdle runs it just before TaskExploIdle collects the interactable tiles.
 */
using System.Collections;
using ZenveVik.AssetLibrary;
using ZenveVik.Utils.YieldInstruction;
using I2.Loc;
using Mechanicus.Data.DungeonEvents;
using Mechanicus.Dungeon.Data.Libraries;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Timelines;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Tasks
{
    public class TaskExploRefreshRooms : TaskItem<Map>
    {
        public TaskExploRefreshRooms(Map map) : base(map)
        {

        }

        public override IEnumerator Execute()
        {
            foreach (Entities.RoomTile roomTile in item.GetRoomTiles())
            {
                roomTile.RefreshEvent();
            }
            yield return 0;
        }
    }
}

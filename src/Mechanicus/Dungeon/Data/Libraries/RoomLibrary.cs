/*
 * Asset library holding a single living metal prefab reference.
 */
using ZenveVik.AssetLibrary;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Libraries
{
    [ScriptExecutionAttribute(-9999)]
    public class RoomLibrary : AssetLibrary
    {
        public GameObject prefabLivingMetal;
    }
}

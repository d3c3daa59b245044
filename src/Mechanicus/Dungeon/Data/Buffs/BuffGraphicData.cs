/*
 * A serializable pair of prefab references for a buff: a HUD icon prefab and a world object
 * prefab, each chosen in the inspector from an asset folder list.
 */
using System;
using Mechanicus.Dungeon.HUD;
using UnityEngine;
using Sirenix.OdinInspector;

namespace Mechanicus.Dungeon.Data.Buffs
{
    [Serializable]
    public class BuffGraphicData
    {
        [AssetList(Path = "/Content/Prefabs/HUD/UI/Buff/Icons")]
        public HUDBuffIcon prefabIconObject = default;

        [AssetList(Path = "/Content/Prefabs/HUD/World/Buff")]
        public WorldBuffObject prefabWorldObject = default;
    }
}

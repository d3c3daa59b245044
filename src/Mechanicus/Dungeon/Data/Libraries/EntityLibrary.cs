/*
 * Asset library holding the EntityConfig used for dungeon entities.
 */
using Mechanicus.Dungeon.Entities;
using ZenveVik.AssetLibrary;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Mechanicus.Dungeon.Data.Libraries
{
    [ScriptExecutionAttribute(-9999)]
    public class EntityLibrary : AssetLibrary
    {
        public EntityConfig entityConfig;
    }
}

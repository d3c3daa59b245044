/*
 * Stores a battle's saved nodes: battle nodes, dynamic entity nodes and the Guids of despawned
 * nodes, each starting as an empty list; loading needs no rebuild step.
 */
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Data.Libraries;
using Mechanicus.Data.Missions;
using Mechanicus.Dungeon;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Data;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Data.Level.Battles;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
namespace Mechanicus.Saves
{
    public class SaveDataBattleNode : SaveData
    {
        public List<SavedNode> battleNodes;
        public List<SavedNode> dynamicEntityNodes;
        public List<System.Guid> despawnedNodesGuid;
        
        public override void SetDefaultValues()
        {
            battleNodes = new List<SavedNode>();
            dynamicEntityNodes = new List<SavedNode>();
            despawnedNodesGuid = new List<System.Guid>();
        }

        public override void DataLoaded() { }
    }
}

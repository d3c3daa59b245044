using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronFlayedOne.
    /// </summary>
    [Serializable]
    public class NodeNecronFlayedOneData : NodeNecronData<NodeNecronFlayedOne, NecronFlayedOne, NodeNecronFlayedOneData> {
    }
}

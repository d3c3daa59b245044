using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronLord.
    /// </summary>
    [Serializable]
    public class NodeNecronLordData : NodeNecronData<NodeNecronLord, NecronLord, NodeNecronLordData> {
    }
}

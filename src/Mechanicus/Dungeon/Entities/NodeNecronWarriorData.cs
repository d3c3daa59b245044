using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronWarrior.
    /// </summary>
    [Serializable]
    public class NodeNecronWarriorData : NodeNecronData<NodeNecronWarrior, NecronWarrior, NodeNecronWarriorData> {
    }
}

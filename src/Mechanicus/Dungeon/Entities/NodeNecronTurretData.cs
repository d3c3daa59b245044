using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronTurret.
    /// </summary>
    [Serializable]
    public class NodeNecronTurretData : NodeNecronData<NodeNecronTurret, NecronTurret, NodeNecronTurretData> {
    }
}

using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Necron turret: a fixed weapon that does not turn when it is the target of an attack.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronTurret : NodeNecron<NodeNecronTurretData, NecronTurret, NodeNecronTurret> {
    }
}

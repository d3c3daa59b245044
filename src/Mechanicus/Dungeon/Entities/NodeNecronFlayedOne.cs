using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Flayed one; it hunts down the target marked for the flayed ones.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronFlayedOne : NodeNecron<NodeNecronFlayedOneData, NecronFlayedOne, NodeNecronFlayedOne> {
    }
}

using Mechanicus.Data.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Necron vargard: the bodyguard of lord Ekropis, who stays inactive while one stands.
    /// </summary>
    [RequireComponent(typeof(Node))]
    public sealed class NodeNecronVargard : NodeNecron<NodeNecronVargardData, NecronVargard, NodeNecronVargard> {
    }
}

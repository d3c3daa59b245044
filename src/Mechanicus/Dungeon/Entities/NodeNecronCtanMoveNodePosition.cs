using UnityEngine;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Marks a tile the C'tan may move onto: the grid node under the marker's position. The
    /// C'tan lists its markers in movePositionTiles.
    /// </summary>
    public sealed class NodeNecronCtanMoveNodePosition : MonoBehaviour {
    }
}

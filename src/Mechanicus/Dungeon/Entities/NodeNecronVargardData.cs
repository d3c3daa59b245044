using System;
using Mechanicus.Data.Entities;

namespace Mechanicus.Dungeon.Entities {
    /// <summary>
    /// Battle data of a NodeNecronVargard.
    /// </summary>
    [Serializable]
    public class NodeNecronVargardData : NodeNecronData<NodeNecronVargard, NecronVargard, NodeNecronVargardData> {
    }
}

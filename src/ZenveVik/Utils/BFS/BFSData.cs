/*
 * Per-node search record: parent and parentData chain back toward Start, range is the level, and
 * nodes starts with the node itself.
 */
using System.Collections.Generic;

namespace ZenveVik.Utils.BFS
{
    public class BFSData<T> where T : class
    {
        public readonly T node;
        public ICollection<T> nodes;
        public BFSData<T> parentData;
        public T parent;
        public int range;
        public float totalDistance;

        public BFSData(T node)
        {
            this.node = node;
            this.nodes = new List<T>() { node };
        }
    }
}

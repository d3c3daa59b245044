// Stand-in for the path-finding library's GraphUpdateObject (Pathfinding): a change to the nodes inside a box (walkability,
// penalty, tag), queued on AstarPath and applied when the updates are flushed.
using UnityEngine;

namespace Pathfinding
{
    public class GraphUpdateObject
    {
        public Bounds bounds;
        public bool modifyWalkability;
        public bool setWalkability;
        public int addPenalty;
        public bool modifyTag;
        public int setTag;
        public bool updatePhysics = true;

        public GraphUpdateObject()
        {
        }

        public GraphUpdateObject(Bounds bounds)
        {
            this.bounds = bounds;
        }

        /// <summary>Whether the node lies in the box, seen from above (x and z).</summary>
        public virtual bool Affects(GraphNode node)
        {
            Vector3 p = node.position;
            Vector3 min = bounds.min;
            Vector3 max = bounds.max;
            return p.x >= min.x && p.x <= max.x && p.z >= min.z && p.z <= max.z;
        }

        public virtual void Apply(GraphNode node)
        {
            if (modifyWalkability)
                node.Walkable = setWalkability;
            if (addPenalty != 0)
            {
                long penalty = (long) node.Penalty + addPenalty;
                node.Penalty = penalty < 0 ? 0u : (uint) penalty;
            }
            if (modifyTag)
                node.Tag = (uint) setTag;
        }
    }
}

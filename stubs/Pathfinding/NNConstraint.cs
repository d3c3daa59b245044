// Stand-in for the path-finding library's nearest-node rules (Pathfinding): GraphMask picks graphs by index, NNConstraint says
// which nodes a search may start or end on, NNInfo is the node found.
using UnityEngine;

namespace Pathfinding
{
    public struct GraphMask
    {
        public readonly int value;

        public GraphMask(int value)
        {
            this.value = value;
        }

        public static GraphMask everything
        {
            get { return new GraphMask(-1); }
        }

        public static GraphMask FromGraphIndex(uint graphIndex)
        {
            return new GraphMask(1 << (int) graphIndex);
        }

        public static GraphMask FromGraph(NavGraph graph)
        {
            return graph != null ? FromGraphIndex((uint) graph.graphIndex) : new GraphMask(0);
        }

        public bool Contains(int graphIndex)
        {
            return ((value >> graphIndex) & 1) != 0;
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }

    public class NNConstraint
    {
        public GraphMask graphMask = GraphMask.everything;
        public bool constrainWalkability = true;
        public bool walkable = true;
        public bool constrainTags = true;
        public int tags = -1;

        public static NNConstraint Default
        {
            get { return new NNConstraint(); }
        }

        public virtual bool SuitableGraph(int graphIndex, NavGraph graph)
        {
            return graphMask.Contains(graphIndex);
        }

        /// <summary>
        /// Only walkability and tags are checked in this stub; the library's NNConstraint can also
        /// reject nodes outside a chosen area when its constrainArea option is set, which this stub
        /// lacks.
        /// </summary>
        public virtual bool Suitable(GraphNode node)
        {
            if (node == null)
                return false;
            if (constrainWalkability && node.Walkable != walkable)
                return false;
            if (constrainTags && ((tags >> (int) node.Tag) & 1) == 0)
                return false;
            return true;
        }
    }

    public struct NNInfo
    {
        public readonly GraphNode node;
        public readonly Vector3 position;

        public NNInfo(GraphNode node)
        {
            this.node = node;
            position = node != null ? node.position : Vector3.zero;
        }
    }
}

// Stand-in for the path-finding library's graph nodes (Pathfinding): GraphNode, the base of every node, and GridNode, a cell
// of a GridGraph. A node keeps its world position, walkability, tag and penalty; its connections come from its graph.
using System;
using UnityEngine;

namespace Pathfinding
{
    public abstract class GraphNode
    {
        static int nextIndex;

        readonly int nodeIndex;
        NavGraph graph;

        protected GraphNode(NavGraph graph)
        {
            this.graph = graph;
            nodeIndex = nextIndex++;
            Walkable = true;
        }

        public NavGraph Graph
        {
            get { return graph; }
        }

        /// <summary>The world position of the node's centre.</summary>
        public Vector3 position { get; set; }

        public bool Walkable { get; set; }

        /// <summary>The tag (0-31) the node carries; paths skip tags they do not enable.</summary>
        public uint Tag { get; set; }

        /// <summary>Extra cost of entering the node (1000 is the cost of one world unit).</summary>
        public uint Penalty { get; set; }

        /// <summary>Calls action for each node this node leads to.</summary>
        public abstract void GetConnections(Action<GraphNode> action);

        /// <summary>The cost of going from this node to a neighbour (1000 for each world unit).</summary>
        public virtual uint GetConnectionCost(GraphNode other)
        {
            return (uint) Math.Round(Vector3.Distance(position, other.position) * 1000f);
        }

        internal void Detach()
        {
            graph = null;
        }

        public override string ToString()
        {
            return GetType().Name + " #" + nodeIndex + " " + position;
        }
    }

    /// <summary>A cell of a GridGraph: its neighbours are the cells around it (4 or 8 of them).</summary>
    public class GridNode : GraphNode
    {
        readonly int x;
        readonly int z;

        public GridNode(GridGraph graph, int x, int z) : base(graph)
        {
            this.x = x;
            this.z = z;
        }

        public int XCoordinateInGrid
        {
            get { return x; }
        }

        public int ZCoordinateInGrid
        {
            get { return z; }
        }

        public override void GetConnections(Action<GraphNode> action)
        {
            GridGraph grid = Graph as GridGraph;
            if (grid != null)
                grid.ForEachNeighbour(this, action);
        }
    }
}

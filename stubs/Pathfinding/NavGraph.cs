// Stand-in for the path-finding library's graphs (Pathfinding): NavGraph, the base, and GridGraph, a rectangle of cells laid on
// the XZ plane around its centre. Scan builds the cells; neighbours are found from the cells' coordinates when asked, so a
// change of walkability counts at once.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public abstract class NavGraph
    {
        public string name = "";

        /// <summary>The place of the graph in AstarData.graphs.</summary>
        public int graphIndex;

        /// <summary>Calls action for each node of the graph.</summary>
        public abstract void GetNodes(Action<GraphNode> action);

        /// <summary>Builds the nodes of the graph anew.</summary>
        public abstract void Scan();

        public int CountNodes()
        {
            int count = 0;
            GetNodes(node => count++);
            return count;
        }

        /// <summary>The node nearest to position that the constraint accepts (null node when there is none).</summary>
        public virtual NNInfo GetNearest(Vector3 position, NNConstraint constraint)
        {
            GraphNode best = null;
            float bestDistance = float.PositiveInfinity;
            GetNodes(node =>
            {
                if (constraint != null && !constraint.Suitable(node))
                    return;
                float distance = (node.position - position).sqrMagnitude;
                if (distance < bestDistance)
                {
                    bestDistance = distance;
                    best = node;
                }
            });
            return new NNInfo(best);
        }
    }

    public enum NumNeighbours
    {
        Four,
        Eight
    }

    public class GridGraph : NavGraph
    {
        static readonly int[] dx = { 0, 1, 0, -1, 1, 1, -1, -1 };
        static readonly int[] dz = { -1, 0, 1, 0, -1, 1, 1, -1 };

        public int width;
        public int depth;
        public float nodeSize = 1f;
        public Vector3 center;
        public NumNeighbours neighbours = NumNeighbours.Eight;

        /// <summary>With eight neighbours: whether a diagonal step may pass beside an untraversable cell.</summary>
        public bool cutCorners = true;

        public GridNode[] nodes = new GridNode[0];

        public override void Scan()
        {
            foreach (GridNode old in nodes)
                old?.Detach();
            nodes = new GridNode[width * depth];
            for (int z = 0; z < depth; z++)
                for (int x = 0; x < width; x++)
                {
                    GridNode node = new GridNode(this, x, z);
                    node.position = CellCenter(x, z);
                    nodes[z * width + x] = node;
                }
        }

        /// <summary>The world position of the centre of cell (x, z).</summary>
        public Vector3 CellCenter(int x, int z)
        {
            return center + new Vector3((x + 0.5f - width * 0.5f) * nodeSize, 0f, (z + 0.5f - depth * 0.5f) * nodeSize);
        }

        public GridNode GetNode(int x, int z)
        {
            if (x < 0 || z < 0 || x >= width || z >= depth || nodes.Length != width * depth)
                return null;
            return nodes[z * width + x];
        }

        /// <summary>The cell under a world position, or null outside the grid.</summary>
        public GridNode GetNodeAt(Vector3 position)
        {
            if (nodeSize <= 0f)
                return null;
            int x = Mathf.FloorToInt((position.x - center.x) / nodeSize + width * 0.5f);
            int z = Mathf.FloorToInt((position.z - center.z) / nodeSize + depth * 0.5f);
            return GetNode(x, z);
        }

        public override void GetNodes(Action<GraphNode> action)
        {
            foreach (GridNode node in nodes)
                if (node != null)
                    action(node);
        }

        public override NNInfo GetNearest(Vector3 position, NNConstraint constraint)
        {
            GridNode under = GetNodeAt(position);
            if (under != null && (constraint == null || constraint.Suitable(under)))
                return new NNInfo(under);
            return base.GetNearest(position, constraint);
        }

        /// <summary>
        /// The cells around node. A diagonal cell counts only when it is walkable, and, unless cutCorners is set, when both
        /// cells beside the step are walkable too.
        /// </summary>
        internal void ForEachNeighbour(GridNode node, Action<GraphNode> action)
        {
            int count = neighbours == NumNeighbours.Four ? 4 : 8;
            for (int i = 0; i < count; i++)
            {
                GridNode other = GetNode(node.XCoordinateInGrid + dx[i], node.ZCoordinateInGrid + dz[i]);
                if (other == null)
                    continue;
                if (i >= 4)
                {
                    GridNode sideA = GetNode(node.XCoordinateInGrid + dx[i], node.ZCoordinateInGrid);
                    GridNode sideB = GetNode(node.XCoordinateInGrid, node.ZCoordinateInGrid + dz[i]);
                    bool openA = sideA != null && sideA.Walkable;
                    bool openB = sideB != null && sideB.Walkable;
                    if (cutCorners ? !(openA || openB) : !(openA && openB))
                        continue;
                }
                action(other);
            }
        }
    }
}

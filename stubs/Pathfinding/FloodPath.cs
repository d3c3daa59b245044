// Stand-in for the path-finding library's FloodPath and FloodPathTracer (Pathfinding): a flood reaches every node it can from one
// start and keeps, for each, the node it came from; a tracer then reads the path from any reached node back to that start.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class FloodPath : Path
    {
        public Vector3 originalStartPoint;
        public Vector3 startPoint;
        public GraphNode startNode;

        protected Dictionary<GraphNode, GraphNode> parents;

        public static FloodPath Construct(Vector3 start, OnPathDelegate callback = null)
        {
            FloodPath p = new FloodPath();
            p.originalStartPoint = p.startPoint = start;
            p.callback = callback;
            return p;
        }

        public static FloodPath Construct(GraphNode start, OnPathDelegate callback = null)
        {
            FloodPath p = Construct(start != null ? start.position : Vector3.zero, callback);
            p.startNode = start;
            return p;
        }

        /// <summary>Whether the flood reached node.</summary>
        public bool HasPathTo(GraphNode node)
        {
            return parents != null && node != null && parents.ContainsKey(node);
        }

        /// <summary>The node the flood came from to reach node (null for the start or a node not reached).</summary>
        public GraphNode GetParent(GraphNode node)
        {
            return parents != null && node != null && parents.TryGetValue(node, out GraphNode parent) ? parent : null;
        }

        protected override void Calculate(AstarPath astar)
        {
            if (startNode == null)
                startNode = GetNearest(astar, startPoint);
            if (startNode == null)
            {
                FailWithError("Couldn't find a node close to the start point");
                return;
            }
            if (!CanTraverse(startNode))
            {
                FailWithError("The node closest to the start point could not be traversed");
                return;
            }
            startPoint = startNode.position;
            parents = Search(startNode, null, out _);
            path.Add(startNode);
            SetVectorPathFromNodes();
        }
    }

    public class FloodPathTracer : ABPath
    {
        protected FloodPath flood;

        public static FloodPathTracer Construct(Vector3 start, FloodPath flood, OnPathDelegate callback = null)
        {
            FloodPathTracer p = new FloodPathTracer();
            p.Setup(start, flood != null ? flood.startPoint : start, callback);
            p.flood = flood;
            return p;
        }

        /// <summary>Follows the flood's parents from the node nearest the start point to the flood's start.</summary>
        protected override void Calculate(AstarPath astar)
        {
            if (flood == null || !flood.IsDone() || flood.error)
            {
                FailWithError("The flood path is missing, not calculated yet or failed");
                return;
            }
            if (startNode == null)
                startNode = GetNearest(astar, startPoint);
            if (startNode == null)
            {
                FailWithError("Couldn't find a node close to the start point");
                return;
            }
            if (!flood.HasPathTo(startNode))
            {
                FailWithError("The flood path did not reach the start node");
                return;
            }
            for (GraphNode node = startNode; node != null; node = flood.GetParent(node))
            {
                if (!CanTraverse(node))
                {
                    FailWithError("A node on the traced path could not be traversed");
                    return;
                }
                path.Add(node);
            }
            endNode = flood.startNode;
            startPoint = startNode.position;
            endPoint = endNode.position;
            SetVectorPathFromNodes();
        }
    }
}

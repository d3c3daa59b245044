// Stand-in for the path-finding library's ABPath (Pathfinding): the cheapest path from a start point to an end point, each
// point taken to the nearest node the path's constraint accepts.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class ABPath : Path
    {
        public GraphNode startNode;
        public GraphNode endNode;
        public Vector3 originalStartPoint;
        public Vector3 originalEndPoint;
        public Vector3 startPoint;
        public Vector3 endPoint;

        /// <summary>When the end cannot be reached, ends the path at the reached node nearest to the end instead of failing.</summary>
        public bool calculatePartial;

        public static ABPath Construct(Vector3 start, Vector3 end, OnPathDelegate callback = null)
        {
            // A new path is made on each call in this stub, unlike the library, which takes one
            // from its path pool.
            ABPath p = new ABPath();
            p.Setup(start, end, callback);
            return p;
        }

        /// <summary>A path between two given nodes.</summary>
        public static ABPath Construct(GraphNode start, GraphNode end, OnPathDelegate callback = null)
        {
            ABPath p = Construct(start != null ? start.position : Vector3.zero, end != null ? end.position : Vector3.zero, callback);
            p.startNode = start;
            p.endNode = end;
            return p;
        }

        protected void Setup(Vector3 start, Vector3 end, OnPathDelegate callback)
        {
            originalStartPoint = startPoint = start;
            originalEndPoint = endPoint = end;
            this.callback = callback;
        }

        protected override void Calculate(AstarPath astar)
        {
            if (startNode == null)
                startNode = GetNearest(astar, startPoint);
            if (endNode == null)
                endNode = GetNearest(astar, endPoint);
            if (startNode == null || endNode == null)
            {
                FailWithError("Couldn't find a node close to the " + (startNode == null ? "start" : "end") + " point");
                return;
            }
            if (!CanTraverse(startNode))
            {
                FailWithError("The node closest to the start point could not be traversed");
                return;
            }
            if (!calculatePartial && !CanTraverse(endNode))
            {
                FailWithError("The node closest to the end point could not be traversed");
                return;
            }
            // The start and end points snap to the nodes' positions in this stub, unlike the
            // library, which keeps the closest points on the nodes.
            startPoint = startNode.position;
            endPoint = endNode.position;
            Dictionary<GraphNode, GraphNode> parents = Search(startNode, endNode, out Dictionary<GraphNode, ulong> costs);
            if (parents.ContainsKey(endNode))
            {
                SetPathTo(endNode, parents);
                return;
            }
            if (!calculatePartial)
            {
                FailWithError("Searched all reachable nodes, but could not find the target");
                return;
            }
            GraphNode closest = startNode;
            float closestDistance = float.PositiveInfinity;
            foreach (GraphNode node in parents.Keys)
            {
                float distance = (node.position - endNode.position).sqrMagnitude;
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closest = node;
                }
            }
            endNode = closest;
            endPoint = closest.position;
            SetPathTo(closest, parents);
            CompleteState = PathCompleteState.Partial;
        }
    }
}

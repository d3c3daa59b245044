// Stand-in for the path-finding library's Path (Pathfinding): the base of every path request. It holds the result (the nodes
// and their positions), the rules of the search (nearest-node constraint, tags, traversal provider) and runs a cheapest-cost
// search over the graphs' connections, an entered node costing its connection length (1000 a world unit) plus its penalty.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public delegate void OnPathDelegate(Path p);

    public enum PathCompleteState
    {
        NotCalculated = 0,
        Error = 1,
        Complete = 2,
        Partial = 3
    }

    public abstract class Path
    {
        /// <summary>The nodes of the path, from its start to its end.</summary>
        public List<GraphNode> path = new List<GraphNode>();

        /// <summary>The points of the path; the nodes' positions until a modifier changes them.</summary>
        public List<Vector3> vectorPath = new List<Vector3>();

        public NNConstraint nnConstraint = NNConstraint.Default;
        public ITraversalProvider traversalProvider;
        public OnPathDelegate callback;

        /// <summary>Bit i set: nodes with tag i may be entered.</summary>
        public int enabledTags = -1;

        /// <summary>Extra cost of entering a node, by the node's tag.</summary>
        public int[] tagPenalties = new int[32];

        string errors = "";
        PathCompleteState state;
        bool queued;

        public PathCompleteState CompleteState
        {
            get { return state; }
            protected set { state = value; }
        }

        public bool error
        {
            get { return state == PathCompleteState.Error; }
        }

        /// <summary>How many nodes the search looked at.</summary>
        public int searchedNodes { get; protected set; }

        public bool IsDone()
        {
            return state != PathCompleteState.NotCalculated;
        }

        internal bool Queued
        {
            get { return queued; }
            set { queued = value; }
        }

        public bool CanTraverse(GraphNode node)
        {
            return traversalProvider != null ? traversalProvider.CanTraverse(this, node) : DefaultITraversalProvider.CanTraverse(this, node);
        }

        public uint GetTraversalCost(GraphNode node)
        {
            return traversalProvider != null ? traversalProvider.GetTraversalCost(this, node) : DefaultITraversalProvider.GetTraversalCost(this, node);
        }

        /// <summary>Calculates the path now (once), then calls the callback.</summary>
        internal void Run(AstarPath astar)
        {
            queued = false;
            if (IsDone())
                return;
            path.Clear();
            vectorPath.Clear();
            Calculate(astar);
            if (state == PathCompleteState.NotCalculated)
                state = PathCompleteState.Complete;
            if (callback != null)
                callback(this);
        }

        protected abstract void Calculate(AstarPath astar);

        protected void FailWithError(string message)
        {
            errors += (errors.Length > 0 ? "\n" : "") + message;
            state = PathCompleteState.Error;
            path.Clear();
            vectorPath.Clear();
        }

        /// <summary>The node nearest to position, in the graphs of nnConstraint.graphMask, that nnConstraint accepts.</summary>
        protected GraphNode GetNearest(AstarPath astar, Vector3 position)
        {
            if (astar == null)
                return null;
            return astar.GetNearest(position, nnConstraint).node;
        }

        /// <summary>
        /// Cheapest-cost search from start over the nodes the path may traverse. With a target the search stops there, guided
        /// by the straight distance to it; without one it reaches every node it can. Gives each reached node's parent (null
        /// for start) and its cost from start.
        /// </summary>
        protected Dictionary<GraphNode, GraphNode> Search(GraphNode start, GraphNode target, out Dictionary<GraphNode, ulong> costs)
        {
            Dictionary<GraphNode, GraphNode> parents = new Dictionary<GraphNode, GraphNode>();
            costs = new Dictionary<GraphNode, ulong>();
            HashSet<GraphNode> closed = new HashSet<GraphNode>();
            PriorityQueue<GraphNode, ulong> open = new PriorityQueue<GraphNode, ulong>();
            parents[start] = null;
            costs[start] = 0;
            open.Enqueue(start, Heuristic(start, target));
            Dictionary<GraphNode, ulong> known = costs;
            while (open.Count > 0)
            {
                GraphNode current = open.Dequeue();
                if (!closed.Add(current))
                    continue;
                searchedNodes++;
                if (current == target)
                    break;
                ulong currentCost = known[current];
                current.GetConnections(next =>
                {
                    if (closed.Contains(next) || !CanTraverse(next))
                        return;
                    ulong cost = currentCost + current.GetConnectionCost(next) + GetTraversalCost(next);
                    if (known.TryGetValue(next, out ulong old) && old <= cost)
                        return;
                    known[next] = cost;
                    parents[next] = current;
                    open.Enqueue(next, cost + Heuristic(next, target));
                });
            }
            return parents;
        }

        static ulong Heuristic(GraphNode node, GraphNode target)
        {
            if (target == null)
                return 0;
            return (ulong) Math.Floor(Vector3.Distance(node.position, target.position) * 1000f);
        }

        /// <summary>Fills path and vectorPath with the nodes from the search's start to end.</summary>
        protected void SetPathTo(GraphNode end, Dictionary<GraphNode, GraphNode> parents)
        {
            path.Clear();
            for (GraphNode node = end; node != null; node = parents[node])
                path.Add(node);
            path.Reverse();
            SetVectorPathFromNodes();
        }

        protected void SetVectorPathFromNodes()
        {
            vectorPath.Clear();
            foreach (GraphNode node in path)
                vectorPath.Add(node.position);
        }
    }
}

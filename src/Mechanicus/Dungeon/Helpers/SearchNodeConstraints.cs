using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the nodes of the scene and the cells they stand on.
    /// </summary>
    public static class SearchNodeConstraints
    {
        /// <summary>
        /// A node of the scene whose object is not destroyed and is active.
        /// </summary>
        public static bool IsAvailable(Node node)
        {
            return node != null && node.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Whether the node fits on the grid node: every cell it would cover there is on the
        /// grid, and none is taken by another node in play. Cells it covers itself do not count
        /// as taken; walkability is left to the caller.
        /// </summary>
        public static bool CanGoOnGridNode(INode node, GridNode gridNode)
        {
            if (node == null || gridNode == null)
            {
                return false;
            }

            int size = node.GetSize() < 1 ? 1 : node.GetSize();
            List<GridNode> cells = new List<GridNode>();
            foreach (GridNode cell in node.GetGridNodes(gridNode))
            {
                if (cell != null)
                {
                    cells.Add(cell);
                }
            }

            if (cells.Count < size * size)
            {
                return false;
            }

            HashSet<GridNode> taken = GetTakenGridNodes(node);
            foreach (GridNode cell in cells)
            {
                if (taken.Contains(cell))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The cells covered by the living units and props in play other than the one given.
        /// </summary>
        public static HashSet<GridNode> GetTakenGridNodes(INode except = null)
        {
            HashSet<GridNode> taken = new HashSet<GridNode>();
            Node exceptNode = except != null ? except.Get() : null;
            foreach (Node other in Search.Nodes.GetAll())
            {
                if (other == exceptNode || !IsAvailable(other) || !IsBlocking(other))
                {
                    continue;
                }

                foreach (GridNode cell in other.data.GetGridNodes())
                {
                    if (cell != null)
                    {
                        taken.Add(cell);
                    }
                }
            }

            return taken;
        }

        /// <summary>
        /// Units and props take their cells while they stand there alive; a dead unit leaves them
        /// free. Other nodes (areas, events, flying skulls) take none: what cannot be crossed
        /// is already unwalkable on the grid.
        /// </summary>
        private static bool IsBlocking(Node node)
        {
            INodeDestroyable nodeDestroyable = node.GetComponent<INodeDestroyable>();
            return nodeDestroyable != null && SearchAllConstraints.ActiveAlive(nodeDestroyable);
        }
    }
}

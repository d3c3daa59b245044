// Stand-in for the path-finding library's traversal rules (Pathfinding): ITraversalProvider lets the caller say which nodes a
// path may enter and what entering them costs; DefaultITraversalProvider is the rule used when none is given.
namespace Pathfinding
{
    public interface ITraversalProvider
    {
        bool CanTraverse(Path path, GraphNode node);

        uint GetTraversalCost(Path path, GraphNode node);
    }

    public static class DefaultITraversalProvider
    {
        /// <summary>A node is entered when it is walkable and its tag is enabled for the path.</summary>
        public static bool CanTraverse(Path path, GraphNode node)
        {
            return node.Walkable && ((path.enabledTags >> (int) node.Tag) & 1) != 0;
        }

        /// <summary>The node's own penalty plus the path's penalty for the node's tag.</summary>
        public static uint GetTraversalCost(Path path, GraphNode node)
        {
            long tagPenalty = path.tagPenalties != null && node.Tag < path.tagPenalties.Length ? path.tagPenalties[node.Tag] : 0;
            long cost = node.Penalty + tagPenalty;
            return cost < 0 ? 0u : (uint) cost;
        }
    }
}

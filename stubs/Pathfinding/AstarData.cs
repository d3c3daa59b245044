// Stand-in for the path-finding library's AstarData (Pathfinding): the list of graphs that AstarPath searches.
using System;

namespace Pathfinding
{
    public class AstarData
    {
        public NavGraph[] graphs = new NavGraph[0];

        public NavGraph FindGraph(Func<NavGraph, bool> predicate)
        {
            foreach (NavGraph graph in graphs)
                if (graph != null && predicate(graph))
                    return graph;
            return null;
        }
    }
}

// Stand-in for the path-finding library's AstarData (Pathfinding): the list of graphs that AstarPath searches.
using System;
using System.Collections.Generic;

namespace Pathfinding
{
    public class AstarData
    {
        public NavGraph[] graphs = new NavGraph[0];

        /// <summary>The first grid graph, or null.</summary>
        public GridGraph gridGraph
        {
            get { return (GridGraph) FindGraphOfType(typeof(GridGraph)); }
        }

        public NavGraph AddGraph(Type type)
        {
            NavGraph graph = (NavGraph) Activator.CreateInstance(type);
            List<NavGraph> list = new List<NavGraph>(graphs);
            graph.graphIndex = list.Count;
            list.Add(graph);
            graphs = list.ToArray();
            return graph;
        }

        public T AddGraph<T>() where T : NavGraph
        {
            return (T) AddGraph(typeof(T));
        }

        /// <summary>Takes a graph out; the others keep their index (its place stays empty).</summary>
        public bool RemoveGraph(NavGraph graph)
        {
            int index = Array.IndexOf(graphs, graph);
            if (index < 0)
                return false;
            graphs[index] = null;
            return true;
        }

        public NavGraph FindGraphOfType(Type type)
        {
            foreach (NavGraph graph in graphs)
                if (graph != null && graph.GetType() == type)
                    return graph;
            return null;
        }

        public NavGraph FindGraph(Func<NavGraph, bool> predicate)
        {
            foreach (NavGraph graph in graphs)
                if (graph != null && predicate(graph))
                    return graph;
            return null;
        }

        /// <summary>Calls action for each node of every graph.</summary>
        public void GetNodes(Action<GraphNode> action)
        {
            foreach (NavGraph graph in graphs)
                graph?.GetNodes(action);
        }
    }
}

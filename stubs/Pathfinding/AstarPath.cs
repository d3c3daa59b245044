// Stand-in for the path-finding library's AstarPath component: holds the graphs, calculates path requests (queued ones during
// its Update, or at once through BlockUntilCalculated); no graph update is ever queued, so there are none to apply.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    public AstarData data = new AstarData();

    readonly List<Path> pathQueue = new List<Path>();

    void Awake()
    {
        active = this;
    }

    void OnDestroy()
    {
        if (active == this)
            active = null;
    }

    void Update()
    {
        CalculatePaths();
    }

    /// <summary>Builds every graph's nodes anew.</summary>
    public void Scan()
    {
        foreach (NavGraph graph in data.graphs)
            graph?.Scan();
    }

    /// <summary>Queues the path; it is calculated during the next Update, or at once by BlockUntilCalculated.</summary>
    public static void StartPath(Path path, bool pushToFront = false)
    {
        if (path == null)
            return;
        if (path.IsDone() || path.Queued)
        {
            Debug.LogError("The path has already been started");
            return;
        }
        if (active == null)
        {
            Debug.LogError("There is no AstarPath object in the scene");
            return;
        }
        path.Queued = true;
        if (pushToFront)
            active.pathQueue.Insert(0, path);
        else
            active.pathQueue.Add(path);
    }

    /// <summary>Calculates the path now if it is still waiting.</summary>
    public static void BlockUntilCalculated(Path path)
    {
        if (path == null || path.IsDone())
            return;
        if (active != null)
        {
            active.pathQueue.Remove(path);
        }
        path.Run(active);
    }

    void CalculatePaths()
    {
        while (pathQueue.Count > 0)
        {
            Path path = pathQueue[0];
            pathQueue.RemoveAt(0);
            path.Run(this);
        }
    }

    public void FlushGraphUpdates()
    {
    }

    /// <summary>The nearest node, over the graphs the constraint allows, that the constraint accepts.</summary>
    public NNInfo GetNearest(Vector3 position, NNConstraint constraint)
    {
        NNInfo best = new NNInfo(null);
        float bestDistance = float.PositiveInfinity;
        foreach (NavGraph graph in data.graphs)
        {
            if (graph == null || constraint != null && !constraint.SuitableGraph(graph.graphIndex, graph))
                continue;
            NNInfo info = graph.GetNearest(position, constraint);
            if (info.node == null)
                continue;
            float distance = (info.position - position).sqrMagnitude;
            if (distance < bestDistance)
            {
                bestDistance = distance;
                best = info;
            }
        }
        return best;
    }
}

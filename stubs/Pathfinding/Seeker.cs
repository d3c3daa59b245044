// Stand-in for the path-finding library's Seeker component and path modifiers (Pathfinding): the Seeker starts paths with its
// graph mask and tag rules and runs the modifiers of its object over each result (PostProcess), in the order they give.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public interface IPathModifier
    {
        int Order { get; }

        void Apply(Path path);
    }

    /// <summary>A modifier that is a component on the Seeker's object.</summary>
    public abstract class MonoModifier : MonoBehaviour, IPathModifier
    {
        public abstract int Order { get; }

        public abstract void Apply(Path path);
    }

    public class Seeker : MonoBehaviour
    {
        public GraphMask graphMask = GraphMask.everything;
        public int traversableTags = -1;
        public int[] tagPenalties = new int[32];
        public OnPathDelegate pathCallback;

        readonly List<IPathModifier> modifiers = new List<IPathModifier>();
        Path current;

        public void RegisterModifier(IPathModifier modifier)
        {
            if (modifier != null && !modifiers.Contains(modifier))
                modifiers.Add(modifier);
        }

        public void DeregisterModifier(IPathModifier modifier)
        {
            modifiers.Remove(modifier);
        }

        public Path GetCurrentPath()
        {
            return current;
        }

        public bool IsDone()
        {
            return current == null || current.IsDone();
        }

        /// <summary>Runs the registered modifiers and the enabled modifier components of this object over the path, lowest Order first.</summary>
        public void PostProcess(Path path)
        {
            if (path == null || path.error)
                return;
            List<IPathModifier> all = new List<IPathModifier>(modifiers);
            if (gameObject != null)
                foreach (IPathModifier modifier in gameObject.GetComponents<IPathModifier>())
                    if (!all.Contains(modifier) && (!(modifier is Behaviour b) || b.isActiveAndEnabled))
                        all.Add(modifier);
            all.Sort((a, b) => a.Order.CompareTo(b.Order));
            foreach (IPathModifier modifier in all)
                modifier.Apply(path);
        }

        public Path StartPath(Vector3 start, Vector3 end, OnPathDelegate callback = null)
        {
            return StartPath(ABPath.Construct(start, end), callback);
        }

        /// <summary>Starts the path with this Seeker's rules; when done it is post-processed, then callback and pathCallback are called.</summary>
        public Path StartPath(Path path, OnPathDelegate callback = null)
        {
            path.nnConstraint.graphMask = graphMask;
            path.enabledTags = traversableTags;
            path.tagPenalties = (int[]) tagPenalties.Clone();
            OnPathDelegate own = path.callback;
            path.callback = p =>
            {
                own?.Invoke(p);
                PostProcess(p);
                callback?.Invoke(p);
                pathCallback?.Invoke(p);
            };
            current = path;
            AstarPath.StartPath(path);
            return path;
        }
    }
}

// Stand-in for the path-finding library's Seeker component and path modifiers (Pathfinding): the Seeker runs the modifiers
// of its object over a path's result (PostProcess), in the order they give.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public interface IPathModifier
    {
        int Order { get; }

        void Apply(Path path);
    }

    public class Seeker : MonoBehaviour
    {
        /// <summary>Runs the enabled modifier components of this object over the path, lowest Order first.</summary>
        public void PostProcess(Path path)
        {
            if (path == null || path.error)
                return;
            List<IPathModifier> all = new List<IPathModifier>();
            if (gameObject != null)
                foreach (IPathModifier modifier in gameObject.GetComponents<IPathModifier>())
                    if (!(modifier is Behaviour b) || b.isActiveAndEnabled)
                        all.Add(modifier);
            all.Sort((a, b) => a.Order.CompareTo(b.Order));
            foreach (IPathModifier modifier in all)
                modifier.Apply(path);
        }
    }
}

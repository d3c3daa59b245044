using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// One scarab trap a swarm of scarabs can feed, with the node that found it.
    /// </summary>
    public class TargetNodeScarabsTrapInfo
    {
        private readonly NodeScarabsTrap target;

        public NodeScarabsTrap GetTarget()
        {
            return target;
        }
    }
}

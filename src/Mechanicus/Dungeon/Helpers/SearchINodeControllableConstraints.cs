using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on the units that take turns.
    /// </summary>
    public static class SearchINodeControllableConstraints
    {
        public static bool Active(INodeControllable nodeControllable)
        {
            return SearchAllConstraints.Active(nodeControllable);
        }

        public static bool ActiveAlive(INodeControllable nodeControllable)
        {
            return SearchAllConstraints.ActiveAlive(nodeControllable);
        }

        /// <summary>
        /// A living unit in play that still has something it can do this turn.
        /// </summary>
        public static bool CanPlay(INodeControllable nodeControllable)
        {
            return ActiveAlive(nodeControllable) && !nodeControllable.HasNoMoreAction(true);
        }

        /// <summary>
        /// Whether the AI drives the unit: its side is not played by a person, and a unit that
        /// waits for an alarm level is awake.
        /// </summary>
        public static bool AiActivated(INodeControllable nodeControllable)
        {
            if (nodeControllable == null)
            {
                return false;
            }

            Player player = nodeControllable.GetPlayer();
            if (player == null || player.isControllable)
            {
                return false;
            }

            INodeAwakable nodeAwakable = nodeControllable as INodeAwakable;
            return nodeAwakable == null || SearchINodeAwakableConstraints.Awake(nodeAwakable);
        }
    }
}

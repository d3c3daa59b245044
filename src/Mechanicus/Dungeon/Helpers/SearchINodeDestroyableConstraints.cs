using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Checks on destroyable nodes.
    /// </summary>
    public static class SearchINodeDestroyableConstraints
    {
        /// <summary>
        /// Extension form of INodeDestroyableExtensions.IsScanned, for calls on the node itself.
        /// </summary>
        public static bool IsScanned(this INodeDestroyable nodeDestroyable)
        {
            return INodeDestroyableExtensions.IsScanned(nodeDestroyable);
        }

        public static bool Active(INodeDestroyable nodeDestroyable)
        {
            return SearchAllConstraints.Active(nodeDestroyable);
        }

        public static bool Dead(INodeDestroyable nodeDestroyable)
        {
            return SearchAllConstraints.Dead(nodeDestroyable);
        }

        public static bool ActiveAlive(INodeDestroyable nodeDestroyable)
        {
            return SearchAllConstraints.ActiveAlive(nodeDestroyable);
        }

        /// <summary>
        /// Whether the node's health is at its maximum, so healing it would do nothing. A node
        /// without life counts as full.
        /// </summary>
        public static bool HasMaxHpHealth(INodeDestroyable nodeDestroyable)
        {
            if (nodeDestroyable == null)
            {
                return true;
            }

            EntityLife life = nodeDestroyable.GetLife();
            return life == null || life.IsFull(EntityLife.TYPE.HEALTH);
        }

        /// <summary>
        /// Whether the side of the node is hostile to the player.
        /// </summary>
        public static bool IsEnemy(INodeDestroyable nodeDestroyable, Player player)
        {
            return GetRelation(player, nodeDestroyable) == Faction.RELATION_TYPE.HOSTILE;
        }

        /// <summary>
        /// The relation of the player's side to the node's side; NONE when either has none.
        /// </summary>
        public static Faction.RELATION_TYPE GetRelation(Player player, INodePlayer node)
        {
            if (player == null || player.Faction == null || node == null || node.GetPlayer() == null || node.GetPlayer().Faction == null)
            {
                return Faction.RELATION_TYPE.NONE;
            }

            if (player == node.GetPlayer())
            {
                return Faction.RELATION_TYPE.SAME;
            }

            return player.Faction.Compare(node.GetPlayer().Faction);
        }
    }
}

using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The nodes that carry buffs, the player nodes among them.
    /// </summary>
    public static class SearchINodeBuffableFactory
    {
        /// <summary>
        /// Those in play; with a player node, only the units of that player, not the player node
        /// itself.
        /// </summary>
        public static List<INodeBuffable> GetAllActive(NodePlayer nodePlayer = null)
        {
            return Search.INodeBuffables.FindAll(nodeBuffable =>
                IsActive(nodeBuffable)
                && (nodePlayer == null || (!ReferenceEquals(nodeBuffable, nodePlayer) && nodeBuffable.GetNodePlayer() == nodePlayer)));
        }

        /// <summary>
        /// Player nodes count as in play while they exist; other nodes as SearchAllConstraints
        /// says.
        /// </summary>
        private static bool IsActive(INodeBuffable nodeBuffable)
        {
            NodePlayer player = nodeBuffable as NodePlayer;
            if (!ReferenceEquals(player, null))
            {
                return player != null;
            }

            return SearchAllConstraints.Active(nodeBuffable);
        }
    }
}

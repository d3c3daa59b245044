using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The destroyable nodes in play, by the order they came into play.
    /// </summary>
    public static class SearchINodeDestroyableFactory
    {
        public static List<INodeDestroyable> GetAllActive()
        {
            return Search.INodeDestroyables.FindAll(SearchINodeDestroyableConstraints.Active);
        }

        /// <summary>
        /// The living nodes in play; with a player, only that player's.
        /// </summary>
        public static List<INodeDestroyable> GetAllActiveAlive(Player player = null)
        {
            return Search.INodeDestroyables.FindAll(nodeDestroyable =>
                SearchINodeDestroyableConstraints.ActiveAlive(nodeDestroyable)
                && (player == null || nodeDestroyable.GetPlayer() == player));
        }

        /// <summary>
        /// The living nodes in play of the sides hostile to the player.
        /// </summary>
        public static List<INodeDestroyable> GetAllEnemyActiveAlive(Player player)
        {
            return Search.INodeDestroyables.FindAll(nodeDestroyable =>
                SearchINodeDestroyableConstraints.ActiveAlive(nodeDestroyable)
                && SearchINodeDestroyableConstraints.IsEnemy(nodeDestroyable, player));
        }

        /// <summary>
        /// The C'tan of the battle, or null when it has none.
        /// </summary>
        public static NodeNecronCtan GetNodeCtan()
        {
            foreach (INodeDestroyable nodeDestroyable in GetAllActive())
            {
                NodeNecronCtan nodeNecronCtan = nodeDestroyable as NodeNecronCtan;
                if (nodeNecronCtan != null)
                {
                    return nodeNecronCtan;
                }
            }

            return null;
        }

        /// <summary>
        /// Whether a Necron lord fights in the battle.
        /// </summary>
        public static bool HasNecronLord()
        {
            foreach (INodeDestroyable nodeDestroyable in GetAllActive())
            {
                INodePlayable nodePlayable = nodeDestroyable as INodePlayable;
                if (nodePlayable == null || nodePlayable.GetEntity() == null)
                {
                    continue;
                }

                if (IsNecronLord(nodePlayable.GetEntity().GetEntityType()))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsNecronLord(EntityDataBase.TYPE type)
        {
            switch (type)
            {
                case EntityDataBase.TYPE.NECRON_LORD:
                case EntityDataBase.TYPE.NECRON_LORD_AGROLEKH:
                case EntityDataBase.TYPE.NECRON_LORD_EKROPIS:
                case EntityDataBase.TYPE.NECRON_LORD_UBJAO:
                case EntityDataBase.TYPE.NECRON_LORD_MHELOB:
                case EntityDataBase.TYPE.NECRON_LORD_NEFTUSK:
                case EntityDataBase.TYPE.NECRON_LORD_SZAREGON:
                    return true;
                default:
                    return false;
            }
        }
    }
}

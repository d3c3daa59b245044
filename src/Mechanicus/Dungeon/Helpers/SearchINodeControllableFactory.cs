using System.Collections.Generic;
using Mechanicus.Dungeon.Config;
using Mechanicus.Dungeon.Entities;
using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// The units that take turns, by the order they came into play.
    /// </summary>
    public static class SearchINodeControllableFactory
    {
        /// <summary>
        /// The living units in play; with a player, only that player's.
        /// </summary>
        public static List<INodeControllable> GetAllActiveAlive(Player player = null)
        {
            return Search.INodeControllables.FindAll(nodeControllable =>
                SearchINodeControllableConstraints.ActiveAlive(nodeControllable)
                && (player == null || nodeControllable.GetPlayer() == player));
        }

        /// <summary>
        /// The living units in play of the player and of the sides friendly to it.
        /// </summary>
        public static List<INodeControllable> GetAllAllyActiveAlive(Player player)
        {
            return Search.INodeControllables.FindAll(nodeControllable =>
                SearchINodeControllableConstraints.ActiveAlive(nodeControllable) && IsAlly(player, nodeControllable));
        }

        /// <summary>
        /// The living units in play of the sides hostile to the player.
        /// </summary>
        public static List<INodeControllable> GetAllEnemyActiveAlive(Player player)
        {
            return Search.INodeControllables.FindAll(nodeControllable =>
                SearchINodeControllableConstraints.ActiveAlive(nodeControllable)
                && SearchINodeDestroyableConstraints.GetRelation(player, nodeControllable) == Faction.RELATION_TYPE.HOSTILE);
        }

        /// <summary>
        /// The player's units the AI can act with now.
        /// </summary>
        public static List<INodeControllable> GetAllAiCanPlay(Player player)
        {
            return Search.INodeControllables.FindAll(nodeControllable =>
                nodeControllable.GetPlayer() == player
                && SearchINodeControllableConstraints.CanPlay(nodeControllable)
                && SearchINodeControllableConstraints.AiActivated(nodeControllable));
        }

        /// <summary>
        /// The living enemies that hold the unit in melee if it stands on the grid node: those
        /// with a cell next to a cell the unit would cover there, corners included.
        /// </summary>
        public static List<INodeControllable> GetMeleeAggro(INodeSkillable nodeSkillable, GridNode gridNode)
        {
            List<INodeControllable> aggros = new List<INodeControllable>();
            if (nodeSkillable == null || gridNode == null)
            {
                return aggros;
            }

            HashSet<GridNode> outline = new HashSet<GridNode>(nodeSkillable.GetOutlineGridNodes(gridNode, true));
            if (outline.Count == 0)
            {
                return aggros;
            }

            foreach (INodeControllable enemy in GetAllEnemyActiveAlive(nodeSkillable.GetPlayer()))
            {
                if (enemy == null || enemy == nodeSkillable)
                {
                    continue;
                }

                foreach (GridNode cell in enemy.GetGridNodes())
                {
                    if (cell != null && outline.Contains(cell))
                    {
                        aggros.Add(enemy);
                        break;
                    }
                }
            }

            return aggros;
        }

        /// <summary>
        /// The tactical point holders the unit can collect from where it stands; none for a unit
        /// that does not collect.
        /// </summary>
        public static List<INodeTacticalPointCollectable> GetNodeCollectables(INodeControllable nodeControllable)
        {
            List<INodeTacticalPointCollectable> collectables = new List<INodeTacticalPointCollectable>();
            INodeHacker nodeHacker = nodeControllable as INodeHacker;
            if (nodeHacker == null || !nodeHacker.CanCollect())
            {
                return collectables;
            }

            TargetTacticalPointCollectableSearch search = new TargetTacticalPointCollectableSearch(nodeHacker, nodeHacker.GetTargetResearcher());
            search.SearchTarget();
            foreach (TargetTacticalPointCollectableInfo info in search.GetTargets())
            {
                if (info != null && info.GetTarget() != null && !collectables.Contains(info.GetTarget()))
                {
                    collectables.Add(info.GetTarget());
                }
            }

            return collectables;
        }

        private static bool IsAlly(Player player, INodeControllable nodeControllable)
        {
            Faction.RELATION_TYPE relation = SearchINodeDestroyableConstraints.GetRelation(player, nodeControllable);
            return relation == Faction.RELATION_TYPE.SAME || relation == Faction.RELATION_TYPE.FRIEND;
        }
    }
}

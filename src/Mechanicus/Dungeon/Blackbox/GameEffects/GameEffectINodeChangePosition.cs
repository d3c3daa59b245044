using Mechanicus.Dungeon.Data.Grid;
using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using GridNode = ZenveVik.PathFinding.GridNode;

namespace Mechanicus.Dungeon.Blackbox.GameEffects
{
    /// <summary>
    /// Moves a node to its destination in the game state. On the battle grid the node also takes
    /// the grid node standing exactly on the destination; a destination off the grid points (a
    /// flying servoskull above them, or outside a battle) only changes the position, and the
    /// grid node that no longer stands there is dropped.
    /// </summary>
    public class GameEffectINodeChangePosition : GameEffect
    {
        private readonly INode node;
        private readonly Vector3 destination;

        public GameEffectINodeChangePosition(INode node, Vector3 destination)
        {
            this.node = node;
            this.destination = destination;
        }

        public override void Apply()
        {
            if (node == null)
            {
                return;
            }

            GridNode gridNode = GetGridNode();
            if (gridNode != null)
            {
                node.GridNode = gridNode;
                return;
            }

            node.Position = destination;
        }

        private GridNode GetGridNode()
        {
            if (BattleManager.GridManager == null)
            {
                return null;
            }

            GridRoom grid = BattleManager.GridManager.GetGrid(GridManager.GRID.Grid_1x1);
            if (grid == null)
            {
                return null;
            }

            GridNode gridNode = grid.GetNode(destination);
            if (gridNode == null || gridNode.Position != destination)
            {
                return null;
            }

            return gridNode;
        }

        public override string ToString()
        {
            return base.ToString() + " node: " + node + " destination: " + destination;
        }
    }
}

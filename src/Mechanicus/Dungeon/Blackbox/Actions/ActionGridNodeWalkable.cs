using ZenveVik.PathFinding;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// Opens or closes a cell of the battle grid to units, as a cell taken by a unit spawned on
    /// it, so paths and later spawns go around it.
    /// </summary>
    public class ActionGridNodeWalkable : ActionItem<GridNode>
    {
        private readonly bool walkable;

        public ActionGridNodeWalkable(GridNode gridNode, bool walkable) : base(gridNode)
        {
            this.walkable = walkable;
        }

        public override void ManageGameEffects()
        {
            if (item == null || item.graphNode == null)
            {
                return;
            }

            item.graphNode.Walkable = walkable;
        }

        public override void ManageSteps()
        {
        }

        public override string ToString()
        {
            return base.ToString() + " walkable: " + walkable;
        }
    }
}

using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A squad marker joins the map on the cell at gridPosition, standing at position. Which
    /// markers are shown is decided by the refresh of the markers.
    /// </summary>
    public class ActionMapPointerAdd : ActionItem<Map>
    {
        private readonly NodeDungeonPointer pointer;
        private readonly Vector2 gridPosition;
        private readonly Vector3 position;

        public ActionMapPointerAdd(Map map, NodeDungeonPointer pointer, Vector2 gridPosition, Vector3 position) : base(map)
        {
            this.pointer = pointer;
            this.gridPosition = gridPosition;
            this.position = position;
        }

        public override void ManageGameEffects()
        {
            if (item == null)
            {
                return;
            }

            item.AddMechanicusPointer(pointer, gridPosition, position);
        }

        public override void ManageSteps()
        {
        }

        public override string ToString()
        {
            return base.ToString() + " pointer: " + pointer + " cell: " + gridPosition;
        }
    }
}

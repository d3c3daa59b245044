using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A squad marker of the map now stands on the cell at gridPosition; its model walks there
    /// with the move step of the task.
    /// </summary>
    public class ActionNodeDungeonPointerSetPosition : ActionItem<NodeDungeonPointer>
    {
        private readonly Vector2 gridPosition;

        public ActionNodeDungeonPointerSetPosition(NodeDungeonPointer pointer, Vector2 gridPosition) : base(pointer)
        {
            this.gridPosition = gridPosition;
        }

        public override void ManageGameEffects()
        {
            if (item == null || item.data == null)
            {
                return;
            }

            item.data.position = gridPosition;
        }

        public override void ManageSteps()
        {
        }

        public override string ToString()
        {
            return base.ToString() + " position: " + gridPosition;
        }
    }
}

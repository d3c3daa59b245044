using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// The squad of a side is now in the room at roomPosition; a room entered for the first time
    /// counts as visited (and as discovered in the side's statistics). The march and the map are
    /// shown by the tasks.
    /// </summary>
    public class ActionNodePlayerGoToRoom : ActionItem<NodePlayer>
    {
        private readonly Vector2 roomPosition;

        public ActionNodePlayerGoToRoom(NodePlayer nodePlayer, Vector2 roomPosition) : base(nodePlayer)
        {
            this.roomPosition = roomPosition;
        }

        public override void ManageGameEffects()
        {
            if (item == null || item.data == null)
            {
                return;
            }

            item.data.room = roomPosition;

            if (item.data.visitedRooms == null)
            {
                item.data.visitedRooms = new System.Collections.Generic.HashSet<Vector2>();
            }

            if (item.data.visitedRooms.Add(roomPosition) && item.data.statistics != null)
            {
                item.data.statistics.AddDiscoveredRoom();
            }
        }

        public override void ManageSteps()
        {
        }

        public override string ToString()
        {
            return base.ToString() + " room: " + roomPosition;
        }
    }
}

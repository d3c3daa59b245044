using Mechanicus.Dungeon.Data.Level;
using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Blackbox.Actions
{
    /// <summary>
    /// A node carried by a platform becomes part of the battle room: it leaves the platform for
    /// the room's hierarchy, where it stays where it stands, and no longer moves with the platform.
    /// </summary>
    public class ActionNodeChangeRoom : ActionItem<Node>
    {
        private readonly Room room;

        public ActionNodeChangeRoom(Node node, Room room) : base(node)
        {
            this.room = room;
        }

        public override void ManageGameEffects()
        {
            if (item == null || room == null)
            {
                return;
            }

            item.transform.SetParent(room.transform, true);
        }

        public override void ManageSteps()
        {
        }

        public override string ToString()
        {
            return base.ToString() + " room: " + (room != null ? room.name : "null");
        }
    }
}

using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows the room on the exploration map, at once or with its own transition, and completes in
    /// the same frame.
    /// </summary>
    public class StepRoomTileShow : StepItem<RoomTile>
    {
        readonly bool instant;

        public StepRoomTileShow(RoomTile roomTile, bool instant = false) : base(roomTile)
        {
            this.instant = instant;
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.Show(instant);
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {

        }
    }
}

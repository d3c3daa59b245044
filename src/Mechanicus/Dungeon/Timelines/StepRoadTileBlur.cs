using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Blurs the road tile once both of its rooms are visited, or sharpens it again, and completes
    /// in the same frame.
    /// </summary>
    public class StepRoadTileBlur : StepItem<RoadTile>
    {
        readonly bool blur;

        public StepRoadTileBlur(RoadTile roadTile, bool blur) : base(roadTile)
        {
            this.blur = blur;
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.SetBlur(blur);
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

using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows the road tile as walked by the squad, and completes in the same frame.
    /// </summary>
    public class StepRoadTileFocus : StepItem<RoadTile>
    {
        public StepRoadTileFocus(RoadTile roadTile) : base(roadTile)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.Focus();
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

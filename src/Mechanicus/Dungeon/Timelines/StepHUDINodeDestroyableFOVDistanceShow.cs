using Mechanicus.Dungeon.Entities;
using Mechanicus.Dungeon.HUD;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Shows over a node its distance to the unit preparing a skill, as for a target out of range,
    /// until StepHUDINodeDestroyableFOVDistanceHide. Completes at once.
    /// </summary>
    public class StepHUDINodeDestroyableFOVDistanceShow : StepItem<INodeDestroyable>
    {
        private readonly float distance;
        private readonly bool inRange;

        public StepHUDINodeDestroyableFOVDistanceShow(INodeDestroyable nodeDestroyable, float distance, bool inRange) : base(nodeDestroyable)
        {
            this.distance = distance;
            this.inRange = inRange;
        }

        public override void Start()
        {
            HUDNodeTargeting hud = HUDNodeTargeting.Get(item);
            if (hud != null)
            {
                hud.ShowFOVDistance(distance, inRange);
            }
        }

        public override bool Update(float deltaTime)
        {
            return true;
        }

        public override void End()
        {
        }

        public override string ToString()
        {
            return base.ToString() + " distance: " + distance + " in range: " + inRange;
        }
    }
}

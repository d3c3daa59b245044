using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Disarms the ground trap and shows it disarmed, and completes in the same frame.
    /// </summary>
    public class StepAreaTriggerGroundTrapDeactivate : StepItem<AreaTriggerGroundTrap>
    {
        public StepAreaTriggerGroundTrapDeactivate(AreaTriggerGroundTrap groundTrap) : base(groundTrap)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.Deactivate();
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

using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Arms the ground trap and shows it armed, and completes in the same frame.
    /// </summary>
    public class StepAreaTriggerGroundTrapActivate : StepItem<AreaTriggerGroundTrap>
    {
        public StepAreaTriggerGroundTrapActivate(AreaTriggerGroundTrap groundTrap) : base(groundTrap)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.Activate();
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

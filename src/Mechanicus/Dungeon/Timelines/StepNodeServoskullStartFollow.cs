using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Makes the servoskull keep its place around the node it follows, once it has arrived; a
    /// servoskull following nothing stays where it is. Completes in the same frame.
    /// </summary>
    public class StepNodeServoskullStartFollow : StepItem<NodeServoskull>
    {
        public StepNodeServoskullStartFollow(NodeServoskull nodeServoskull) : base(nodeServoskull)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.StartFollow();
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

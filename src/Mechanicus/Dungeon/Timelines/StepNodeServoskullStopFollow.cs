using Mechanicus.Dungeon.Entities;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Stops the servoskull keeping its place around the node it follows, so a move can take it
    /// elsewhere. Completes in the same frame.
    /// </summary>
    public class StepNodeServoskullStopFollow : StepItem<NodeServoskull>
    {
        public StepNodeServoskullStopFollow(NodeServoskull nodeServoskull) : base(nodeServoskull)
        {
        }

        public override void Start()
        {
            if (item == null)
            {
                return;
            }
            item.StopFollow();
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

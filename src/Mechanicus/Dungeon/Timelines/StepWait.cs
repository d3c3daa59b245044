namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Holds its layer for the given number of seconds of game time. Zero or less ends on the
    /// first frame.
    /// </summary>
    public class StepWait : Step
    {
        readonly float duration;
        float timer;

        public StepWait(float duration)
        {
            this.duration = duration;
        }

        public override void Start()
        {
            timer = 0f;
        }

        public override bool Update(float deltaTime)
        {
            timer += deltaTime;
            return timer >= duration;
        }

        public override void End()
        {

        }

        public override string ToString()
        {
            return base.ToString() + " waiting: " + duration;
        }
    }
}

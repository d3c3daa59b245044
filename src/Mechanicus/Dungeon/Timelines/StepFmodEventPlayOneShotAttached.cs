using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Plays a one-shot sound attached to a game object, so it follows it, then holds its layer
    /// for the wait (seconds of game time). An empty event path or a missing object plays
    /// nothing.
    /// </summary>
    public class StepFmodEventPlayOneShotAttached : StepItem<GameObject>
    {
        readonly string eventPath;
        readonly float wait;
        float timer;

        public StepFmodEventPlayOneShotAttached(string eventPath, GameObject gameObject, float wait = 0f) : base(gameObject)
        {
            this.eventPath = eventPath;
            this.wait = wait;
        }

        public override void Start()
        {
            timer = 0f;
            item.SafePlayOneShotAttached(eventPath);
        }

        public override bool Update(float deltaTime)
        {
            timer += deltaTime;
            return timer >= wait;
        }

        public override void End()
        {

        }

        public override string ToString()
        {
            return base.ToString() + " event: " + eventPath;
        }
    }
}

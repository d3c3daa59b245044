using FMODUnity;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Holds its layer for the delay (seconds of game time), then plays a one-shot sound where
    /// the listening camera stands and completes. An empty event path plays nothing.
    /// </summary>
    public class StepFmodEventPlayOneShotDelayed : Step
    {
        readonly string eventPath;
        readonly float delay;
        float timer;

        public StepFmodEventPlayOneShotDelayed(string eventPath, float delay)
        {
            this.eventPath = eventPath;
            this.delay = delay;
        }

        public override void Start()
        {
            timer = 0f;
        }

        public override bool Update(float deltaTime)
        {
            timer += deltaTime;
            return timer >= delay;
        }

        public override void End()
        {
            if (string.IsNullOrEmpty(eventPath))
            {
                return;
            }

            Camera camera = Camera.main;
            RuntimeManager.PlayOneShot(eventPath, camera != null ? camera.transform.position : Vector3.zero);
        }

        public override string ToString()
        {
            return base.ToString() + " event: " + eventPath + " delay: " + delay;
        }
    }
}

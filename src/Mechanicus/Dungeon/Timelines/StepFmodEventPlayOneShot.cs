using FMODUnity;
using UnityEngine;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Plays a one-shot sound when the step starts, at the given position or else where the
    /// listening camera stands, then holds its layer for the wait (seconds of game time). An
    /// empty event path plays nothing.
    /// </summary>
    public class StepFmodEventPlayOneShot : Step
    {
        readonly string eventPath;
        readonly float wait;
        readonly Vector3? position;
        float timer;

        public StepFmodEventPlayOneShot(string eventPath, float wait = 0f, Vector3? position = null)
        {
            this.eventPath = eventPath;
            this.wait = wait;
            this.position = position;
        }

        public override void Start()
        {
            timer = 0f;
            if (string.IsNullOrEmpty(eventPath))
            {
                return;
            }

            Vector3 at = position ?? GetListenerPosition();
            RuntimeManager.PlayOneShot(eventPath, at);
        }

        public override bool Update(float deltaTime)
        {
            timer += deltaTime;
            return timer >= wait;
        }

        public override void End()
        {

        }

        static Vector3 GetListenerPosition()
        {
            Camera camera = Camera.main;
            return camera != null ? camera.transform.position : Vector3.zero;
        }

        public override string ToString()
        {
            return base.ToString() + " event: " + eventPath;
        }
    }
}

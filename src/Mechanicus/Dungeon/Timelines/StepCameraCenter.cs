using System;
using Mechanicus.Dungeon.Blackbox;
using UnityEngine;
using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Moves the camera towards a point at a speed (world units a second), stopping tolerance
    /// units before it; the step completes once the camera has arrived, plus the wait time when
    /// one is set. A camera already within tolerance does not move. The callback runs once, on
    /// arrival. With DisableControlCamera, the player cannot pan the camera while it moves.
    /// </summary>
    public class StepCameraCenter : StepItem<CameraContainer>
    {
        public const float DEFAULT_TOLERANCE = 0f;
        public const float DEFAULT_SPEED = 20f;

        readonly Vector3 position;
        readonly float tolerance;
        readonly float speed;
        readonly Action onComplete;

        bool disableControlCamera;
        float waitTime;

        bool controlDisabled;
        bool arrived;
        float travelTime;
        float elapsed;
        float waitTimer;

        public StepCameraCenter(CameraContainer camera, Vector3 position, float tolerance = DEFAULT_TOLERANCE, float? speed = null, Action onComplete = null) : base(camera)
        {
            this.position = position;
            this.tolerance = tolerance;
            this.speed = speed ?? DEFAULT_SPEED;
            this.onComplete = onComplete;
        }

        public StepCameraCenter DisableControlCamera()
        {
            disableControlCamera = true;
            return this;
        }

        /// <summary>
        /// Seconds the step still holds its layer once the camera has arrived.
        /// </summary>
        public StepCameraCenter SetWaitTime(float waitTime)
        {
            this.waitTime = waitTime;
            return this;
        }

        public override void Start()
        {
            arrived = false;
            elapsed = 0f;
            waitTimer = 0f;

            if (item == null)
            {
                Arrive();
                return;
            }

            if (disableControlCamera && BlackboxManager.cameraTask != null)
            {
                BlackboxManager.cameraTask.SetActiveMove(false);
                controlDisabled = true;
            }

            travelTime = item.CenterTo(position, speed, tolerance, false, Arrive);
            if (travelTime <= 0f)
            {
                Arrive();
            }
        }

        public override bool Update(float deltaTime)
        {
            if (!arrived)
            {
                // The travel time also ends the move when the camera tween was stopped on the
                // way, so the step never waits for a tween that will not complete.
                elapsed += deltaTime;
                if (elapsed >= travelTime)
                {
                    Arrive();
                }
            }
            else
            {
                waitTimer += deltaTime;
            }

            return arrived && waitTimer >= waitTime;
        }

        public override void End()
        {
            if (controlDisabled)
            {
                controlDisabled = false;
                if (BlackboxManager.cameraTask != null)
                {
                    BlackboxManager.cameraTask.SetActiveMove(true);
                }
            }
        }

        void Arrive()
        {
            if (arrived)
            {
                return;
            }

            arrived = true;
            if (onComplete != null)
            {
                onComplete();
            }
        }

        public override string ToString()
        {
            return base.ToString() + " to: " + position + " speed: " + speed + " tolerance: " + tolerance;
        }
    }
}

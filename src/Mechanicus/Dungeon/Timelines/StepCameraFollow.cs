using System;
using DG.Tweening;
using UnityEngine;
using ZenveVik.Engine3D;

namespace Mechanicus.Dungeon.Timelines
{
    /// <summary>
    /// Makes the camera follow a moving point, read again every frame, and completes in the same
    /// frame so the steps that move the point can play. After the duration (seconds of game time)
    /// the camera stops following; zero or less keeps the follow until something else stops it.
    /// </summary>
    public class StepCameraFollow : StepItem<CameraContainer>
    {
        readonly Func<Vector3> target;
        readonly float tolerance;
        readonly float duration;

        public StepCameraFollow(CameraContainer camera, Func<Vector3> target, float tolerance = 0f, float duration = 0f) : base(camera)
        {
            this.target = target;
            this.tolerance = tolerance;
            this.duration = duration;
        }

        public override void Start()
        {
            if (item == null || target == null)
            {
                return;
            }

            CameraContainer camera = item;
            camera.Follow(target, tolerance);

            if (duration > 0f)
            {
                DOVirtual.Float(0f, 1f, duration, value => { }).OnComplete(() =>
                {
                    if (camera != null && camera.HasFollow())
                    {
                        camera.StopFollow();
                    }
                });
            }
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

/*
 * Tests the time manager's Delay in both forms, a span of game seconds and a count of frames, and
 * checks that Clean drops delays still pending. Each test first adds the component to a new object
 * and then uses the static calls.
 */
using UnityEngine;
using Xunit;
using ZenveVik.TimeManager;

namespace Game.Tests
{
    public class TimeManagerTests : EngineTest
    {
        [Fact]
        public void DelayCallsBackAfterGameTimeOrFrames()
        {
            new GameObject("TimeManager").AddComponent<TimeManager>();
            int secondsFrame = -1, framesFrame = -1;

            TimeManager.Delay(0.5f, () => secondsFrame = Time.frameCount);
            TimeManager.Delay(3, () => framesFrame = Time.frameCount);
            EngineLoop.Run(40);

            Assert.Equal(3, framesFrame);
            // At the loop's 1/60 s per frame, 0.5 s is about frame 30, and the range allows one
            // frame either way.
            Assert.InRange(secondsFrame, 29, 31);
        }

        [Fact]
        public void CleanDropsPendingDelays()
        {
            new GameObject("TimeManager").AddComponent<TimeManager>();
            bool called = false;

            TimeManager.Delay(2, () => called = true);
            TimeManager.Clean();
            EngineLoop.Run(5);

            Assert.False(called);
        }
    }
}

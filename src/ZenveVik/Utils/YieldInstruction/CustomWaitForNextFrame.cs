/*
 * Waits for the next frame: the constructor records frame count plus one, and keepWaiting holds
 * until Time.frameCount reaches it, so one made on frame 100 ends on 101.
 */
using UnityEngine;

namespace ZenveVik.Utils.YieldInstruction
{
    public class CustomWaitForNextFrame : CustomYieldInstruction
    {
        private float waitFrame;

        public CustomWaitForNextFrame()
        {
            waitFrame = Time.frameCount + 1;
        }
        public override bool keepWaiting
        {
            get
            {
                return Time.frameCount < waitFrame;
            }
        }
        public override string ToString()
        {
            return base.ToString() + " " + Time.frameCount + "/" + waitFrame;
        }
    }
}

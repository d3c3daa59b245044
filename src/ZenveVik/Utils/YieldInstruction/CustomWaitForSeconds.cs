/*
 * Waits in real time, ignoring timeScale: the constructor stores realtimeSinceStartup plus the
 * delay, so one made at 10.0 for 2 seconds ends at 12.0, and zero or negative delays end at the
 * first check.
 */
using UnityEngine;

namespace ZenveVik.Utils.YieldInstruction
{
    public class CustomWaitForSeconds : CustomYieldInstruction
    {
        private float waitTime;

        public CustomWaitForSeconds(float waitTime)
        {
            this.waitTime = Time.realtimeSinceStartup + waitTime;
        }
        public override bool keepWaiting
        {
            get
            {
                return Time.realtimeSinceStartup < waitTime;
            }
        }
        public override string ToString()
        {
            return base.ToString() + " " + Time.realtimeSinceStartup + "/" + waitTime;
        }
    }
}

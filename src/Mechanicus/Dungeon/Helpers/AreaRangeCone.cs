using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Part of the ring in front of the origin: only points within half the angle on either side
    /// of the facing direction are inside.
    /// </summary>
    [Serializable]
    public class AreaRangeCone : AreaRange
    {
        /// <summary>
        /// Full opening in degrees, e.g. 90 covers 45 degrees on each side.
        /// </summary>
        [SerializeField]
        private float angle = 90f;

        public float GetAngle()
        {
            return angle;
        }

        public override bool IsInArea(Vector3 origin, Vector3 direction, Vector3 position)
        {
            if (!IsInRange(origin, position))
            {
                return false;
            }

            Vector3 flatDirection = new Vector3(direction.x, 0f, direction.z);
            Vector3 flatOffset = new Vector3(position.x - origin.x, 0f, position.z - origin.z);
            // The origin itself, or a cone without a facing, counts as inside.
            if (flatDirection.sqrMagnitude < Mathf.Epsilon || flatOffset.sqrMagnitude < Mathf.Epsilon)
            {
                return true;
            }

            return Vector3.Angle(flatDirection, flatOffset) <= angle * 0.5f;
        }
    }
}

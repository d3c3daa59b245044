using System;
using UnityEngine;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Ring around the origin, in every direction.
    /// </summary>
    [Serializable]
    public class AreaRangeCircle : AreaRange
    {
        /// <summary>
        /// The direction is not used: a circle covers every direction.
        /// </summary>
        public override bool IsInArea(Vector3 origin, Vector3 direction, Vector3 position)
        {
            return IsInRange(origin, position);
        }
    }
}

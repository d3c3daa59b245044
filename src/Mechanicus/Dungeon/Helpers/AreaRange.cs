using System;
using UnityEngine;
using ZenveVik.Utils;

namespace Mechanicus.Dungeon.Helpers
{
    /// <summary>
    /// Area around a point, reaching from a minimum to a maximum distance on the ground and
    /// optionally limited in height. The distances can be supplied by a callback (Initialize), so
    /// an area built once follows later changes of the value it is read from.
    /// </summary>
    [Serializable]
    public abstract class AreaRange
    {
        #region FIELDS

        [SerializeField]
        protected ValueRangeFloat range = new ValueRangeFloat(0f, 1f);

        [SerializeField]
        protected bool hasYConstraint;

        /// <summary>
        /// Allowed height difference from the origin, e.g. -1 to 2.
        /// </summary>
        [SerializeField]
        protected ValueRangeFloat yConstraint = new ValueRangeFloat(0f, 0f);

        /// <summary>
        /// Given the stored range, returns the one in use.
        /// </summary>
        [NonSerialized]
        private Func<ValueRangeFloat, ValueRangeFloat> rangeGetter;

        #endregion

        #region METHODS

        /// <summary>
        /// Returns this area so it can be chained after the constructor.
        /// </summary>
        public AreaRange Initialize(Func<ValueRangeFloat, ValueRangeFloat> rangeGetter)
        {
            this.rangeGetter = rangeGetter;
            return this;
        }

        public AreaRange SetRange(ValueRangeFloat range)
        {
            this.range = range;
            return this;
        }

        /// <summary>
        /// The range in use: the stored one, passed through the callback when there is one.
        /// </summary>
        public ValueRangeFloat GetRange()
        {
            if (rangeGetter != null)
            {
                return rangeGetter(range);
            }

            return range;
        }

        public bool HasYConstraint()
        {
            return hasYConstraint;
        }

        public ValueRangeFloat GetYConstraint()
        {
            return yConstraint;
        }

        /// <summary>
        /// True when position lies within the ground distances of the range from origin and, with
        /// a height limit, within it.
        /// </summary>
        protected bool IsInRange(Vector3 origin, Vector3 position)
        {
            ValueRangeFloat current = GetRange();
            Vector3 offset = position - origin;
            float distance = new Vector2(offset.x, offset.z).magnitude;
            if (distance < current.Min || distance > current.Max)
            {
                return false;
            }

            if (hasYConstraint && yConstraint != null)
            {
                if (offset.y < yConstraint.Min || offset.y > yConstraint.Max)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Whether position is inside the area placed at origin and facing direction.
        /// </summary>
        public abstract bool IsInArea(Vector3 origin, Vector3 direction, Vector3 position);

        #endregion
    }
}

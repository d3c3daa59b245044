/*
 * Plain holder for ring parameters: public fields for offset, range, thickness and smoothness,
 * served through the IShapeRing getters so it can stand in for any other IShapeRing source.
 */
using UnityEngine;

namespace ZenveVik.Shape
{
    public class ShapeDataRing : IShapeRing
    {
        public Vector3 offset;
        public float range;
        public float thickness;
        public int smoothness;

        /// <summary>
        /// Copies the four values once from another IShapeRing, so later changes to that source are
        /// not seen here.
        /// </summary>
        public ShapeDataRing(IShapeRing data) : this(data.GetOffset(), data.GetRange(), data.GetThickness(), data.GetSmoothness())
        { }

		public ShapeDataRing(Vector3 offset, float range, float thickness, int smoothness)
		{
            this.offset = offset;
            this.range = range;
            this.smoothness = smoothness;
            this.thickness = thickness;
		}

		Vector3 IShape.GetOffset()
		{
			return offset;
		}

		float IShapeRing.GetRange()
		{
			return range;
		}
        float IShapeRing.GetThickness()
        {
            return thickness;
        }
        int IShapeRing.GetSmoothness()
        {
            return smoothness;
        }
    }
}

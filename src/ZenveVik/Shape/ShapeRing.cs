/*
 * Flat ring shape on Shape: GetGeometry builds a band between radius Range and Range minus
 * Thickness around Offset, and the static InArea tests whether a point falls inside such a band.
 */
using UnityEngine;

namespace ZenveVik.Shape
{
    public class ShapeRing : Shape
    {
        public ShapeRing(IShapeRing data) : this(data.GetOffset(), data.GetRange(), data.GetThickness(), data.GetSmoothness())
        { }
        /// <summary>
        /// Kept when the constructor gets a non-positive thickness, since the setter ignores such
        /// values.
        /// </summary>
        private float thickness = 0.15f;

		public ShapeRing(Vector3 offset, float range, float thickness, int smoothness)
		{
			this.Offset = offset;
			this.Range = range;
			this.Smoothness = smoothness;
			this.Thickness = thickness;
		}

		public float Thickness
		{
			get { return thickness; }
			set
			{
				if (value <= 0)
					return;
				thickness = value;
				NotifyShapeModification();
			}
		}

		override protected ShapeGeometry GetGeometry()
		{
			// Smoothness outer vertices come first, then Smoothness inner ones at matching angles;
			// all sit at height 0.1, so Offset.y is not used.
			ShapeGeometry geometry = new ShapeGeometry(Smoothness * 2, Smoothness * 6);
			float angle = 0;
			// The mesh is built around Offset.

			for (int i = 0; i < Smoothness; i++)
			{
				float x = Offset.x + Range * Mathf.Cos(angle * Mathf.Deg2Rad);
				float z = Offset.z + Range * Mathf.Sin(angle * Mathf.Deg2Rad);

				geometry.vertices[i] = new Vector3(x, 0.1f, z);
				angle += 360f / Smoothness;
			}
			angle = 0;

			for (int i = 0; i < Smoothness; i++)
			{
				float x = Offset.x + (Range - Thickness) * Mathf.Cos(angle * Mathf.Deg2Rad);
				float z = Offset.z + (Range - Thickness) * Mathf.Sin(angle * Mathf.Deg2Rad);

				geometry.vertices[Smoothness + i] = new Vector3(x, 0.1f, z);
				angle += 360f / Smoothness;
			}

			// Each segment joins outer i, inner i, outer i+1 and inner i+1, the modulo closing the
			// loop: with Smoothness 4, segment 3 gives triangles 3-7-0 and 0-7-4.
			for (int i = 0; i < Smoothness; i++)
			{
				geometry.triangles[6 * i] = (i);
				geometry.triangles[6 * i + 1] = i + Smoothness;
				geometry.triangles[6 * i + 2] = (i + 1) % Smoothness;
				geometry.triangles[6 * i + 3] = (i + 1) % Smoothness;
				geometry.triangles[6 * i + 4] = i + Smoothness;
				geometry.triangles[6 * i + 5] = (i + 1) % Smoothness + Smoothness;
			}
			return geometry;
		}

		override public Ray[] GetRays(Transform tr)
		{
			Ray[] rays = new Ray[Smoothness];
			return rays;
		}

		static public bool InArea(IShapeRing data, Vector3 center, Vector3 lookAt, Vector3 point)
		{
			float dist = Vector3.Distance(center, point);
			// Both bounds are inclusive and distance is full 3D: with range 5 and thickness 1,
			// distances 4 and 5 pass but 3.9 fails.
			if (dist >= data.GetRange() - data.GetThickness() && dist <= data.GetRange())
				return true;
			return false;
		}

		public ShapeDataRing CreateData()
		{
			return new ShapeDataRing(Offset, Range, Thickness, Smoothness);
		}
    }
}

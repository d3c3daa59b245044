/*
 * Stores rectangle values in public fields and gives them out only through explicit interface
 * members, so readers must go through IShape or IShapeRectangle.
 */
using UnityEngine;

namespace ZenveVik.Shape
{
	/// <summary>
	/// Plain data holder for a rectangle, usable wherever an IShapeRectangle is expected.
	/// </summary>
	public class ShapeDataRectangle : IShapeRectangle
	{
		public Vector3 offset;
		public float range;
		public float width;
		public float rotationOffset;

		/// <summary>
		/// Keeps each value as given, with no clamping or checks.
		/// </summary>
		public ShapeDataRectangle(Vector3 offset, float range, float width, float rotationOffset)
		{
			this.offset = offset;
			this.range = range;
			this.width = width;
			this.rotationOffset = rotationOffset;
		}

		/// <summary>
		/// The offset is answered as a member of IShape, which IShapeRectangle builds on.
		/// </summary>
		Vector3 IShape.GetOffset()
		{
			return offset;
		}

		float IShapeRectangle.GetRange()
		{
			return range;
		}
		float IShapeRectangle.GetWidth()
		{
			return width;
		}
		float IShapeRectangle.GetRotationOffset()
		{
			return rotationOffset;
		}
	}
}

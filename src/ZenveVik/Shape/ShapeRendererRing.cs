/*
 * Inspector component that serializes ring parameters and serves them through IShapeRing;
 * AutoCreateShape passes the component itself to the base CreateShape as the source of its
 * ShapeRing.
 */
using UnityEngine;

namespace ZenveVik.Shape
{
	public class ShapeRendererRing : ShapeRenderer<ShapeRing>, IShapeRing
	{
		[SerializeField]
		private Vector3 offset;
		[SerializeField]
		private float range;
		[SerializeField]
		private float thickness;
		[SerializeField]
		private int smoothness;

		protected override void AutoCreateShape()
		{
			CreateShape(this);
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

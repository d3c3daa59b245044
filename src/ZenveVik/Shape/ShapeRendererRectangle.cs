/*
 * Inspector component that serializes rectangle parameters and serves them through
 * IShapeRectangle; AutoCreateShape hands the component itself to the base CreateShape as the data
 * source for its ShapeRectangle.
 */
using UnityEngine;

namespace ZenveVik.Shape
{
	public class ShapeRendererRectangle : ShapeRenderer<ShapeRectangle>, IShapeRectangle
	{
		[SerializeField]
		private Vector3 offset;
		[SerializeField]
		private float range;
		[SerializeField]
		private float width;
		[SerializeField]
		private float rotationOffset;

        protected override void AutoCreateShape()
        {
            CreateShape(this);
        }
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

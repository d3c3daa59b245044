/*
 * Rectangle shape data: a range, a width and a rotation offset.
 */
namespace ZenveVik.Shape
{
	public interface IShapeRectangle : IShape
	{
		float GetRange();
		float GetWidth();
		float GetRotationOffset();
	}
}

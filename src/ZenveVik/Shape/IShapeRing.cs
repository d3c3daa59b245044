/*
 * Ring shape data: a range, a thickness and an integer smoothness.
 */
namespace ZenveVik.Shape
{
	public interface IShapeRing : IShape
	{
		float GetRange();
		float GetThickness();
		int GetSmoothness();
	}
}
